/*
 * Converts between objects and string-keyed property dictionaries, using expression trees that are
 * compiled for each type and requested through a memoizer keyed by that type. Create copies every
 * readable public instance property into a new dictionary, and returns the shared empty dictionary
 * for null. ToObject goes the other way: it either sets writable properties after a parameterless
 * constructor, or calls a public constructor and fills its parameters by name. Keys missing from
 * the input produce the target type's default value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace solsarix.Utils
{
    public static class ObjectDictionary
    {
        private static readonly Memoizer _memoizer = new Memoizer();
        private static readonly Dictionary<string, object> _empty = new Dictionary<string, object>();
        /// <summary>
        /// The delegate is bound to _empty only so that the MethodInfo of Dictionary&lt;string,
        /// object&gt;.Add can be read from it. The generated code invokes that method on its own
        /// new dictionary.
        /// </summary>
        private static readonly Lazy<MethodInfo> _dictionaryAddMethod = new Lazy<MethodInfo>(()
            => (new Action<string, object>(_empty.Add)).Method);
        private static readonly MethodInfo _equalsMethod = (new Func<object, object, bool>(object.Equals)).Method;
        /// <summary>
        /// TryGetValue is taken from the interface, so the generated lookups work for any
        /// IDictionary&lt;string, object&gt; implementation passed in.
        /// </summary>
        private static readonly MethodInfo _tryGetValueMethod = typeof(IDictionary<string, object>).GetMethod("TryGetValue");


        public static IDictionary<string, object> Create(object obj)
        {
            return obj == null
                ? _empty
                : GetCreate(obj.GetType())(obj);
        }


        public static T ToObject<T>(IDictionary<string, object> props)
            where T : new()
        {
            return (T)ToObject(typeof(T), props);
        }

        public static object ToObject(Type type, IDictionary<string, object> props)
        {
            return GetExtend(type)(props);
        }

        private static Func<object, IDictionary<string, object>> GetCreate(Type t)
        {
            return _memoizer.Memoize(t, _ =>
            {
                // The compiled lambda casts the object to t, creates a dictionary, and adds one
                // boxed entry per readable property. The dictionary is returned as the block's
                // last expression. For a type with Name and Age, the result has the keys "Name"
                // and "Age".
                var objectP = Expression.Parameter(typeof(object));
                var castP = Expression.Convert(objectP, t);
                var res = Expression.Variable(typeof(Dictionary<string, object>));

                return
                    Expression.Lambda<Func<object, IDictionary<string, object>>>(
                        Expression.Block(
                            new[] { res },
                            new Expression[] { Expression.Assign(res, Expression.New(res.Type)) }
                            .Concat(t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                .Where(prop => prop.CanRead)
                                .Select(prop => 
                                    Expression.Call(res, _dictionaryAddMethod.Value, 
                                        Expression.Constant(prop.Name), 
                                        Expression.Convert(Expression.Property(castP, prop), typeof(object))))
                            )
                            .Concat(new[] { Expression.Convert(res, typeof(IDictionary<string, object>)) })),
                        objectP
                    ).Compile();
            });
        }

        private static Func<IDictionary<string, object>, object> GetExtend(Type t)
        {
            return _memoizer.Memoize(t, _ =>
            {
                var propDictParam = Expression.Parameter(typeof(IDictionary<string, object>));
                // A single local serves as the out argument of every TryGetValue call in the
                // generated code.
                var oret = Expression.Variable(typeof(object));
                // When any public parameterless constructor exists, properties are set instead of
                // constructor parameters. First is evaluated either way and throws if the type has
                // no public constructor.
                var constructorIsEmpty =  t.GetConstructors().Any(c => !c.IsPrivate && c.GetParameters().Length == 0);
                var constructor = t.GetConstructors().First(c => !c.IsPrivate);

                // Each value is looked up by parameter or property name, and its type's comparer
                // decides case sensitivity. Convert unboxes, so a stored value has to be exactly
                // the target value type: for an int parameter "age", {"age": 5} gives 5, a missing
                // key gives 0, and a boxed long throws InvalidCastException.
                var constructed = 
                    !constructorIsEmpty 
                        ? Expression.New(constructor, constructor.GetParameters().Select(prm =>
                            (Expression)Expression.Condition(
                                Expression.Call(propDictParam, _tryGetValueMethod,
                                    Expression.Constant(prm.Name),
                                    oret),
                                Expression.Convert(oret, prm.ParameterType), 
                                Expression.Default(prm.ParameterType))))
                        : (Expression)Expression.MemberInit(Expression.New(t),
                            t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                .Where(prop => prop.CanWrite)
                                .Select(prop => Expression.Bind(prop,
                                    Expression.Condition(
                                        Expression.Call(propDictParam, _tryGetValueMethod,
                                            Expression.Constant(prop.Name),
                                            oret),
                                        Expression.Convert(oret, prop.PropertyType), 
                                        Expression.Default(prop.PropertyType)))));

                // The block declares the shared local and boxes the constructed instance into the
                // object result.
                return Expression.Lambda<Func<IDictionary<string, object>, object>>(
                    Expression.Block(
                        new[] { oret },
                        Expression.Convert(constructed, typeof(object))),
                    propDictParam
                ).Compile();
            });
        }
    }
}
