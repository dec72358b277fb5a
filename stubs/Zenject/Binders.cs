// Stand-in for Zenject's fluent bind syntax (To, From..., As...) returned by DiContainer.Bind.
using System;

namespace Zenject
{
    public class FromBinderNonGeneric
    {
        internal readonly Binding Binding;

        internal FromBinderNonGeneric(Binding binding)
        {
            Binding = binding;
        }

        private FromBinderNonGeneric From(FromKind kind)
        {
            Binding.Kind = kind;
            return this;
        }

        public FromBinderNonGeneric FromInstance(object instance)
        {
            Binding.Instance = instance;
            if (instance != null)
            {
                Binding.Container.QueueForInject(instance);
            }
            return From(FromKind.Instance);
        }

        public FromBinderNonGeneric FromComponentInHierarchy(bool includeInactive = true)
        {
            Binding.IncludeInactive = includeInactive;
            return From(FromKind.ComponentInHierarchy);
        }

        public FromBinderNonGeneric FromComponentsInHierarchy(bool includeInactive = true)
        {
            Binding.IncludeInactive = includeInactive;
            return From(FromKind.ComponentsInHierarchy);
        }

        public FromBinderNonGeneric AsSingle()
        {
            Binding.Scope = ScopeKind.Single;
            return this;
        }

        public FromBinderNonGeneric AsCached()
        {
            Binding.Scope = ScopeKind.Cached;
            return this;
        }
    }

    public class ConcreteIdBinderNonGeneric : FromBinderNonGeneric
    {
        internal ConcreteIdBinderNonGeneric(Binding binding) : base(binding)
        {
        }

        public FromBinderNonGeneric To(Type concreteType)
        {
            Binding.Concrete = concreteType;
            return this;
        }
    }

    public class ConcreteIdBinderGeneric<TContract> : ConcreteIdBinderNonGeneric
    {
        internal ConcreteIdBinderGeneric(Binding binding) : base(binding)
        {
        }

        public FromBinderNonGeneric To<TConcrete>() where TConcrete : TContract
        {
            return To(typeof(TConcrete));
        }

        public FromBinderNonGeneric FromInstance(TContract instance)
        {
            return base.FromInstance(instance);
        }
    }
}
