/*
 * Declares a chainable configuration contract: every member returns an IFluentFillerConfiguration
 * so calls can be strung together. Some overloads are default interface members that forward to
 * the abstract ones, so implementers only supply the core members. The plugin overloads turn a
 * plugin into a Func by passing its GetValue method group, and the one-argument ListItemCount
 * supplies a minimum of 1.
 */
using System;
using System.Linq.Expressions;
using ObjectFiller.FillerPlugins;

namespace ObjectFiller
{
    public interface IFluentFillerConfiguration
    {
        IFluentFillerConfiguration RandomizerForType<TTargetType>(Func<TTargetType> randomizer);

        /// <summary>
        /// The delegate is bound to this plugin instance, so the plugin's GetValue runs each time
        /// the delegate is invoked.
        /// </summary>
        IFluentFillerConfiguration RandomizerForType<TTargetType>(IRandomizerPlugin<TTargetType> randomizerPlugin) => RandomizerForType(randomizerPlugin.GetValue);

        /// <summary>
        /// The separate first property plus the params array means at least one property must
        /// always be given.
        /// </summary>
        IFluentFillerConfiguration RandomizerForProperty<TTargetObject, TTargetType>(Func<TTargetType> randomizer, Expression<Func<TTargetObject, TTargetType>> property, params Expression<Func<TTargetObject, TTargetType>>[] additionalProperties) where TTargetObject : class;

        IFluentFillerConfiguration RandomizerForProperty<TTargetObject, TTargetType>(IRandomizerPlugin<TTargetType> randomizerPlugin, Expression<Func<TTargetObject, TTargetType>> property, params Expression<Func<TTargetObject, TTargetType>>[] additionalProperties) where TTargetObject : class => RandomizerForProperty(randomizerPlugin.GetValue, property, additionalProperties);

        IFluentFillerConfiguration IgnoreProperties<TTargetObject>(Expression<Func<TTargetObject, object>> propertyToIgnore,
            params Expression<Func<TTargetObject, object>>[] additionalProperties);

        /// <summary>
        /// Example: ListItemCount(5) becomes ListItemCount(1, 5). DictionaryItemCount(int) has no
        /// such default body, so implementations must provide it themselves.
        /// </summary>
        IFluentFillerConfiguration ListItemCount(int maxCount) => ListItemCount(1, maxCount);

        IFluentFillerConfiguration ListItemCount(int minCount, int maxCount);

        IFluentFillerConfiguration DictionaryItemCount(int maxCount);

        IFluentFillerConfiguration DictionaryItemCount(int minCount, int maxCount);

        IFluentFillerConfiguration SetInterfaceMocker(IInterfaceMocker mocker);

        IFluentFillerConfiguration RegisterInterface<TInterface, TImplementation>()
            where TInterface : class
            where TImplementation : class, TInterface;

        IFluentFillerConfiguration SetupForType<TTargetType>(Func<IFluentFillerConfiguration> setupFunc);
    }
}
