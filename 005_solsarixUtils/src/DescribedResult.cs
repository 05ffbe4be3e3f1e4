/*
 * Carries a value together with an ordered list of info and warning messages, and records per-item
 * errors for batches. Messages are built up either on a Describer, which is later bound to a value
 * with ForValue or ForUnit, or directly on a Described<T> through chainable Add methods. Both hold
 * their messages in immutable lists and swap in a new list on each addition, so a Described
 * created from a Describer is not changed by later calls on that Describer. Messages move between
 * results through PrependMessagesFrom, AppendMessagesFrom and ToUnit.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace solsarix.Utils
{
	/// <summary>
	/// Outcome of one item in a batch: the id it refers to and, when it failed, its error.
	/// </summary>
	public class BatchResult<T>
	{
		public T ReferenceId { get; set; }
		public Maybe.Error Error { get; set; }
		public bool HasError() => Error != null;
	}

	public static class Described
	{
		public static Described<T> Describe<T>(this T value)
		{
			return new Described<T>(value);
		}

		public static Described<T> Describe<T>(this T value, IEnumerable<Message> messages)
		{
			return new Described<T>(value, messages);
		}

		/// <summary>
		/// The getter builds a new message-free result holding the default unit value on every
		/// access.
		/// </summary>
		public static Described<unit> Unit { get => Describe<unit>(unit.Default); }

		public static Described.Describer Describe()
		{
			return new Describer();
		}

		public class Message
		{
			public MessageType MessageType { get; set; }

			public string Text { get; set; }

			public Message(MessageType messageType, string text)
			{
				// Blank text is rejected here, so every stored message has visible text.
				if (string.IsNullOrWhiteSpace(text)) throw new ArgumentException("Text of message can't be null or emtpy.", nameof(text));

				MessageType = messageType;
				Text = text;
			}
		}

		public class Describer
		{
			/// <summary>
			/// Replaced, not mutated, on each add; ForValue hands the current list to the new
			/// result.
			/// </summary>
			private ImmutableList<Message> Messages { get; set; } = ImmutableList.Create<Message>();

			internal Describer()
			{
			}

			public Describer AddInfo(string infoFormat, params object[] args)
			{
				// A blank format is skipped silently; otherwise args are applied with
				// string.Format, e.g. AddInfo("{0} rows", 3) stores "3 rows".
				if (!string.IsNullOrWhiteSpace(infoFormat)) Messages = Messages.Add(new Message(MessageType.Info, string.Format(infoFormat, args)));

				return this;
			}

			/// <summary>
			/// The text delegate runs only when condition is true, so a message that is costly to
			/// build is only built when needed.
			/// </summary>
			public Describer AddInfoIf(bool condition, Func<string> info)
			{
				if (condition) return AddInfo(info.Invoke());

				return this;
			}

			public Describer AddWarning(string warning, params object[] parameters)
			{
				// Unlike AddInfo there is no blank check, so a blank warning reaches the Message
				// constructor and throws ArgumentException.
				Messages = Messages.Add(new Message(MessageType.Warning, string.Format(warning, parameters)));

				return this;
			}

			public Describer AddWarningIf(bool condition, Func<string> warning)
			{
				if (condition) return AddWarning(warning.Invoke());

				return this;
			}

			public Describer AddMessages(IEnumerable<Message> messages)
			{
				Messages = Messages.AddRange(messages);

				return this;
			}

			public Described<unit> ForUnit()
			{
				return ForValue(unit.Default);
			}

			public Described<T> ForValue<T>(T value)
			{
				return new Described<T>(value, Messages);
			}
		}

		public enum MessageType
		{
			Info, Warning
		}
	}

	public class Described<T>
	{
		private ImmutableList<Described.Message> messages = ImmutableList.Create<Described.Message>();

		internal Described(T value)
		{
			Value = value;
		}

		/// <summary>
		/// Starts from the empty list and appends the given messages in their order.
		/// </summary>
		internal Described(T value, IEnumerable<Described.Message> messages) : this(value)
		{
			this.messages = this.messages.AddRange(messages);
		}

		public IEnumerable<Described.Message> Messages { get => this.messages.AsEnumerable(); }
		public IEnumerable<string> MessagesText { get => this.messages.Select(x => x.Text); }

		public Described<T> AddInfo(string infoFormat, params object[] args)
		{
			if (!string.IsNullOrWhiteSpace(infoFormat)) this.messages = this.messages.Add(new Described.Message(Described.MessageType.Info, string.Format(infoFormat, args)));

			return this;
		}

		public Described<T> AddAsInfo(Maybe.Error error)
		{
			// Error texts are joined with spaces and passed as the argument to "{0}", so braces
			// inside them are not read as format items.
			if (error != null && error.Messages.Any()) 
				return AddInfo("{0}", string.Join(" ", error.Messages));
			return this;
		}

        public Described<T> AddInfos(IEnumerable<string> infos)
        {
            // Each item is used as a format string with no arguments: blank items are skipped by
            // AddInfo, and a literal brace in an item makes string.Format throw FormatException.
            foreach (var info in infos) AddInfo(info);
            return this;
        }

		public Described<T> AddInfoIf(bool condition, Func<string> info)
		{
			if (condition) return AddInfo(info.Invoke());

			return this;
		}

		public Described<T> AddWarning(string warningFormat, params object[] args)
		{
			if (!string.IsNullOrWhiteSpace(warningFormat)) this.messages = this.messages.Add(new Described.Message(Described.MessageType.Warning, string.Format(warningFormat, args)));

			return this;
		}

		public Described<T> AddWarnings(IEnumerable<string> warnings)
		{
			foreach(var warning in warnings) AddWarning(warning);

			return this;
		}

		public Described<T> AddAsWarning(Maybe.Error error)
		{
			if (error != null && error.Messages.Any()) 
				return AddWarning("{0}", string.Join(" ", error.Messages));
			return this;
		}

		public Described<T> AddWarningIf(bool condition, Func<string> warning)
		{
			if (condition) return AddWarning(warning.Invoke());

			return this;
		}

		public T Value { get; }
		
		public Described<T> PrependMessagesFrom<T1>(Described<T1> previous)
		{
			// InsertRange at index 0 puts all earlier messages before the current ones, keeping
			// their order: [a] prepended with [x, y] gives [x, y, a].
			if (previous != null)
				this.messages = this.messages.InsertRange(0, previous.Messages);

			return this;
		}

		public Described<T> AppendMessagesFrom<T1>(Described<T1> other)
		{
			if (other != null)
				this.messages = this.messages.AddRange(other.Messages);

			return this;
		}

		public bool HasWarning { get { return this.messages.Any(x => x.MessageType == Described.MessageType.Warning); } }

		public string GetAllMessagesText(string separator = "\r\n")
		{
			// Returns null, not an empty string, when there are no messages; otherwise the texts
			// joined by the separator, CRLF by default.
			return messages.Count == 0 ? null : string.Join(separator, messages.Select(x => x.Text));
		}

		public Described<unit> ToUnit()
		{
			// Keeps all messages and drops the value, so results of different types can be merged
			// through AppendMessagesFrom.
			return new Described<unit>(unit.Default, messages);
		}
	}
}
