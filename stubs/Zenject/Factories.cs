// Stand-in for Zenject's placeholder factories and the BindFactory binders.
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace Zenject
{
    internal interface IPlaceholderFactory
    {
        Func<List<Arg>, object> Creator { set; }
    }

    public abstract class PlaceholderFactoryBase<TValue> : IPlaceholderFactory
    {
        private Func<List<Arg>, object> _creator;

        Func<List<Arg>, object> IPlaceholderFactory.Creator
        {
            set { _creator = value; }
        }

        internal TValue CreateWith(params (Type Type, object Value)[] args)
        {
            var list = new List<Arg>();
            foreach (var a in args)
            {
                list.Add(new Arg { Type = a.Type, Value = a.Value });
            }
            return (TValue)_creator(list);
        }
    }

    public class PlaceholderFactory<TValue> : PlaceholderFactoryBase<TValue>
    {
        public virtual TValue Create()
        {
            return CreateWith();
        }
    }

    public class PlaceholderFactory<TParam1, TValue> : PlaceholderFactoryBase<TValue>
    {
        public virtual TValue Create(TParam1 param)
        {
            return CreateWith((typeof(TParam1), param));
        }
    }

    public class FactoryFromBinderBase
    {
        private readonly DiContainer _container;
        private readonly Type _valueType;
        private Object _prefab;

        internal FactoryFromBinderBase(DiContainer container, Type valueType)
        {
            _container = container;
            _valueType = valueType;
        }

        /// <summary>
        /// Stores the prefab and returns this same binder, so unlike Zenject's prefab bindings, no
        /// options such as UnderTransform can follow. Create then instantiates the prefab with a
        /// null parent.
        /// </summary>
        public FactoryFromBinderBase FromComponentInNewPrefab(Object prefab)
        {
            _prefab = prefab;
            return this;
        }

        internal object Create(List<Arg> args)
        {
            if (_prefab == null)
            {
                return _container.CreateNew(_valueType, args);
            }
            _container.CreateFromPrefab(_prefab, null, _valueType, args, out var component);
            return component;
        }
    }

    public class FactoryToChoiceIdBinder<TValue, TFactory> : FactoryFromBinderBase
    {
        internal FactoryToChoiceIdBinder(DiContainer container) : base(container, typeof(TValue))
        {
        }
    }

    public class FactoryToChoiceIdBinder<TParam1, TValue, TFactory> : FactoryFromBinderBase
    {
        internal FactoryToChoiceIdBinder(DiContainer container) : base(container, typeof(TValue))
        {
        }
    }
}
