/*
 * Walks a Web Forms control tree and yields every descendant of a given control type.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace solsarix.Utils
{
	public static class WebFormsSelector
	{
		/// <summary>
		/// Depth-first and pre-order: each child is yielded before its own descendants, and the
		/// search continues below children that do not match. Being an iterator, the null check
		/// runs on the first enumeration, not at the call.
		/// </summary>
		public static IEnumerable<TControl> FindDescendants<TControl>(this System.Web.UI.Control parent)
			where TControl : System.Web.UI.Control
		{
			if (parent == null) throw new System.ArgumentNullException("control");

			if (parent.HasControls())
			{
				foreach (System.Web.UI.Control childControl in parent.Controls)
				{
					if (childControl is TControl control) yield return control;

					foreach (TControl nextLevel in (childControl).FindDescendants<TControl>())
					{
						yield return nextLevel;
					}
				}
			}
		}
	}
}
