// Stand-in for System.Windows.Interactivity (the Blend SDK behaviours, not served): behaviours attached to
// an element through Interaction.Behaviors.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace System.Windows.Interactivity
{
    public abstract class Behavior
    {
        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject associatedObject)
        {
            AssociatedObject = associatedObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }

    /// <summary>The behaviours of one element; each is attached while it is in the collection.</summary>
    public class BehaviorCollection : ObservableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            foreach (Behavior behavior in e.OldItems ?? new Behavior[0]) behavior.Detach();
            foreach (Behavior behavior in e.NewItems ?? new Behavior[0]) behavior.Attach(_owner);
            base.OnCollectionChanged(e);
        }

        protected override void ClearItems()
        {
            foreach (var behavior in this) behavior.Detach();
            base.ClearItems();
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject element)
        {
            var behaviors = (BehaviorCollection)element.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(element);
                element.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
