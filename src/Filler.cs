/*
 * Builds object graphs by recursion. Create first looks for a generator keyed by the requested
 * type. Failing that, it instantiates the type and fills each writable property, either from a
 * generator keyed by that property or by recursing on the property's type. All the fluent methods
 * funnel into Set, which stores one shared generator under each key in a single dictionary. A null
 * generator marks a property to be skipped, and a later registration for the same key overwrites
 * an earlier one.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace ObjectFiller
{
    public class Filler : IFluentFillerConfiguration
    {
        /// <summary>
        /// Keys are either Types or PropertyInfos. Strings default to fresh GUID text, and a null
        /// value means skip.
        /// </summary>
        private readonly Dictionary<MemberInfo, Func<object>> randomizers = new() { [typeof(string)] = () => Guid.NewGuid().ToString() };

        public IFluentFillerConfiguration Setup() => this;

        public T Fill<T>() => (T)Create(typeof(T));

        public IFluentFillerConfiguration RandomizerForType<TTargetType>(Func<TTargetType> randomizer) => Set(new[] { typeof(TTargetType) }, () => randomizer());

        public IFluentFillerConfiguration RandomizerForProperty<TTargetObject, TTargetType>(Func<TTargetType> randomizer, Expression<Func<TTargetObject, TTargetType>> property, params Expression<Func<TTargetObject, TTargetType>>[] additionalProperties) where TTargetObject : class => Set(additionalProperties.Prepend(property).Select(Member), () => randomizer());

        public IFluentFillerConfiguration IgnoreProperties<TTargetObject>(Expression<Func<TTargetObject, object>> propertyToIgnore, params Expression<Func<TTargetObject, object>>[] additionalProperties) => Set(additionalProperties.Prepend(propertyToIgnore).Select(Member), null);

        public IFluentFillerConfiguration ListItemCount(int minCount, int maxCount) => throw new NotSupportedException();

        public IFluentFillerConfiguration DictionaryItemCount(int maxCount) => DictionaryItemCount(1, maxCount);

        public IFluentFillerConfiguration DictionaryItemCount(int minCount, int maxCount) => throw new NotSupportedException();

        public IFluentFillerConfiguration SetInterfaceMocker(IInterfaceMocker mocker) => throw new NotSupportedException();

        /// <summary>
        /// The implementation is created with this filler's own settings, so its properties use the
        /// same generators.
        /// </summary>
        public IFluentFillerConfiguration RegisterInterface<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface => Set(new[] { typeof(TInterface) }, () => Create(typeof(TImplementation)));

        /// <summary>
        /// setupFunc runs anew on every Create of TTargetType, and its result must be a Filler for
        /// the cast to succeed.
        /// </summary>
        public IFluentFillerConfiguration SetupForType<TTargetType>(Func<IFluentFillerConfiguration> setupFunc) => Set(new[] { typeof(TTargetType) }, () => ((Filler)setupFunc()).Fill<TTargetType>());

        private IFluentFillerConfiguration Set(IEnumerable<MemberInfo> members, Func<object> randomizer)
        {
            members.ToList().ForEach(member => randomizers[member] = randomizer);
            return this;
        }

        /// <summary>
        /// An object-returning lambda over a value-type property wraps the access in a Convert
        /// node, so the operand is unwrapped. For example, p =&gt; p.Legs yields Convert(p.Legs),
        /// whose operand is the Legs member access.
        /// </summary>
        private static MemberInfo Member(LambdaExpression property) => ((MemberExpression)((property.Body as UnaryExpression)?.Operand ?? property.Body)).Member;

        private object Create(Type type)
        {
            // An interface with no registration returns null, because randomizer is then null.
            if (randomizers.TryGetValue(type, out var randomizer) || type.IsInterface)
            {
                return randomizer?.Invoke();
            }
            // Requires a public parameterless constructor unless the type is a value type.
            var instance = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                // Three cases apply. With no entry, randomizer stays null and the code recurses on
                // the property type. A non-null entry is called. A null entry skips the setter, so
                // the property keeps its initializer value.
                if (!randomizers.TryGetValue(property, out randomizer) || randomizer != null)
                {
                    property.SetValue(instance, randomizer == null ? Create(property.PropertyType) : randomizer());
                }
            }
            return instance;
        }
    }
}
