// Stand-in for Zenject's fluent bind syntax (To, From..., As..., NonLazy) returned by DiContainer.Bind.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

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

        public FromBinderNonGeneric FromNew()
        {
            return From(FromKind.New);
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

        public FromBinderNonGeneric FromComponentInNewPrefab(Object prefab)
        {
            Binding.Prefab = prefab;
            return From(FromKind.ComponentInNewPrefab);
        }

        public FromBinderNonGeneric FromComponentOn(GameObject gameObject)
        {
            Binding.Target = gameObject;
            return From(FromKind.ComponentOn);
        }

        public FromBinderNonGeneric FromComponentOnRoot()
        {
            return From(FromKind.ComponentOnRoot);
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

        public FromBinderNonGeneric AsTransient()
        {
            Binding.Scope = ScopeKind.Transient;
            return this;
        }

        public FromBinderNonGeneric NonLazy()
        {
            Binding.NonLazy = true;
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

        public FromBinderNonGeneric To<TConcrete>()
        {
            return To(typeof(TConcrete));
        }
    }

    public class ConcreteIdBinderGeneric<TContract> : ConcreteIdBinderNonGeneric
    {
        internal ConcreteIdBinderGeneric(Binding binding) : base(binding)
        {
        }

        public new FromBinderNonGeneric To<TConcrete>() where TConcrete : TContract
        {
            return To(typeof(TConcrete));
        }

        public FromBinderNonGeneric FromInstance(TContract instance)
        {
            return base.FromInstance(instance);
        }
    }
}
