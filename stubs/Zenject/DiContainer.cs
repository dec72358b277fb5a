// Stand-in for Zenject's DiContainer: bindings, resolving, member/constructor injection and prefab instantiation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    internal enum ScopeKind { Transient, Cached, Single }

    internal enum FromKind { New, Instance, ComponentInHierarchy, ComponentsInHierarchy, Method }

    internal class Binding
    {
        public DiContainer Container;
        public List<Type> Contracts = new List<Type>();
        public Type Concrete;
        public FromKind Kind;
        public ScopeKind Scope;
        public object Instance;
        public bool IncludeInactive = true;
        public Func<object[], object> Method;
        public readonly Dictionary<Type, List<object>> Cache = new Dictionary<Type, List<object>>();
    }

    internal class Arg
    {
        public Type Type;
        public object Value;
    }

    public class DiContainer
    {
        private readonly List<Binding> _bindings = new List<Binding>();
        private readonly Dictionary<Type, List<object>> _singles = new Dictionary<Type, List<object>>();
        private readonly Dictionary<object, List<Arg>> _pending = new Dictionary<object, List<Arg>>();
        private readonly List<object> _queue = new List<object>();
        private readonly HashSet<Binding> _building = new HashSet<Binding>();
        internal Func<IEnumerable<GameObject>> Roots = () => Enumerable.Empty<GameObject>();
        internal Transform DefaultParent;

        public DiContainer()
        {
        }

        public DiContainer(DiContainer parent)
        {
            ParentContainers = parent == null ? new DiContainer[0] : new[] { parent };
        }

        public DiContainer[] ParentContainers { get; } = new DiContainer[0];

        private IEnumerable<DiContainer> SelfAndAncestors()
        {
            for (var c = this; c != null; c = c.ParentContainers.FirstOrDefault())
            {
                yield return c;
            }
        }

        private ConcreteIdBinderGeneric<T> Add<T>(IEnumerable<Type> contracts, Type concrete)
        {
            var b = new Binding { Container = this, Concrete = concrete };
            b.Contracts.AddRange(contracts);
            _bindings.Add(b);
            return new ConcreteIdBinderGeneric<T>(b);
        }

        public ConcreteIdBinderGeneric<TContract> Bind<TContract>()
        {
            return Add<TContract>(new[] { typeof(TContract) }, null);
        }

        public FromBinderNonGeneric BindInterfacesTo<T>()
        {
            return Add<object>(typeof(T).GetInterfaces(), typeof(T));
        }

        private TBinder AddFactory<TBinder>(TBinder fb, Type factory) where TBinder : FactoryFromBinderBase
        {
            var b = new Binding { Container = this, Kind = FromKind.Method, Scope = ScopeKind.Cached };
            b.Contracts.Add(factory);
            b.Method = _ =>
            {
                var f = (IPlaceholderFactory)CreateNew(factory, new List<Arg>());
                f.Creator = fb.Create;
                return f;
            };
            _bindings.Add(b);
            return fb;
        }

        public FactoryToChoiceIdBinder<TValue, TFactory> BindFactory<TValue, TFactory>() where TFactory : PlaceholderFactory<TValue>
        {
            return AddFactory(new FactoryToChoiceIdBinder<TValue, TFactory>(this), typeof(TFactory));
        }

        public FactoryToChoiceIdBinder<TParam1, TValue, TFactory> BindFactory<TParam1, TValue, TFactory>() where TFactory : PlaceholderFactory<TParam1, TValue>
        {
            return AddFactory(new FactoryToChoiceIdBinder<TParam1, TValue, TFactory>(this), typeof(TFactory));
        }

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public object Resolve(Type contractType)
        {
            return ResolveMember(contractType, false, null, new List<Arg>());
        }

        public IList ResolveAll(Type contractType)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(contractType));
            foreach (var c in SelfAndAncestors())
            {
                foreach (var o in c.LocalInstances(contractType, new List<Arg>()))
                {
                    list.Add(o);
                }
            }
            return list;
        }

        public void Inject(object injectable)
        {
            _pending.Remove(injectable);
            InjectMembers(injectable, new List<Arg>());
        }

        public void QueueForInject(object instance)
        {
            if (!_pending.ContainsKey(instance))
            {
                _pending[instance] = new List<Arg>();
                _queue.Add(instance);
            }
        }

        internal GameObject CreateFromPrefab(Object prefab, Transform parent, Type componentType, List<Arg> args, out Component component)
        {
            var source = prefab as GameObject ?? ((Component)prefab).gameObject;
            var wasActive = source.activeSelf;
            GameObject clone;
            if (wasActive)
            {
                source.SetActive(false);
            }
            try
            {
                parent = parent ?? DefaultParent;
                clone = parent == null ? Object.Instantiate(source) : Object.Instantiate(source, parent);
            }
            finally
            {
                if (wasActive)
                {
                    source.SetActive(true);
                }
            }
            component = componentType == null ? null : clone.GetComponentsInChildren<Component>(true).FirstOrDefault(componentType.IsInstanceOfType);
            if (componentType != null && component == null)
            {
                throw new ZenjectException($"Could not find component '{componentType}' on prefab '{source.name}'");
            }
            InjectTree(clone, null, component, args);
            if (wasActive)
            {
                clone.SetActive(true);
            }
            return clone;
        }

        internal void InjectTree(GameObject root, GameObjectContext owner, Component target, List<Arg> args)
        {
            var work = new List<MonoBehaviour>();
            foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (mb is GameObjectContext goc)
                {
                    var above = goc.transform == root.transform ? owner : GameObjectContext.Of(goc.transform.parent, root.transform, owner);
                    if (goc != owner && above == owner)
                    {
                        work.Add(goc);
                    }
                    continue;
                }
                if (mb is Context || mb is MonoInstaller || GameObjectContext.Of(mb.transform, root.transform, owner) != owner)
                {
                    continue;
                }
                work.Add(mb);
                _pending[mb] = mb == target ? args : new List<Arg>();
            }
            foreach (var mb in work)
            {
                if (mb is GameObjectContext goc)
                {
                    goc.Install(this, target, args);
                }
                else
                {
                    Ready(mb);
                }
            }
        }

        internal void FlushQueue()
        {
            foreach (var o in _queue.ToList())
            {
                Ready(o);
            }
            _queue.Clear();
        }

        private void Ready(object o)
        {
            foreach (var c in SelfAndAncestors())
            {
                if (c._pending.TryGetValue(o, out var args))
                {
                    c._pending.Remove(o);
                    c.InjectMembers(o, args);
                    return;
                }
            }
        }

        internal void InitializeAll()
        {
            foreach (IInitializable i in LocalInstances(typeof(IInitializable), new List<Arg>()).Distinct().ToList())
            {
                i.Initialize();
            }
        }

        private List<object> LocalInstances(Type contract, List<Arg> args)
        {
            var result = new List<object>();
            foreach (var b in _bindings.Where(x => x.Contracts.Contains(contract)).ToList())
            {
                result.AddRange(Instances(b, contract, args));
            }
            return result;
        }

        private List<object> Instances(Binding b, Type contract, List<Arg> args)
        {
            var concrete = b.Concrete ?? contract;
            var cache = b.Scope == ScopeKind.Single && b.Kind != FromKind.Instance ? _singles : b.Cache;
            if (b.Scope != ScopeKind.Transient && cache.TryGetValue(concrete, out var cached))
            {
                return cached;
            }
            if (!_building.Add(b))
            {
                throw new ZenjectException($"Found circular dependency when creating type '{concrete}'");
            }
            List<object> list;
            try
            {
                list = Provide(b, concrete, args);
            }
            finally
            {
                _building.Remove(b);
            }
            if (b.Scope != ScopeKind.Transient)
            {
                cache[concrete] = list;
            }
            foreach (var o in list)
            {
                if (b.Kind == FromKind.New)
                {
                    InjectMembers(o, args);
                }
                else
                {
                    Ready(o);
                }
            }
            return list;
        }

        private List<object> Provide(Binding b, Type concrete, List<Arg> args)
        {
            switch (b.Kind)
            {
                case FromKind.Instance:
                    return new List<object> { b.Instance };
                case FromKind.Method:
                    return new List<object> { b.Method(null) };
                case FromKind.ComponentInHierarchy:
                case FromKind.ComponentsInHierarchy:
                    var found = Roots().Where(g => g != null).SelectMany(g => g.GetComponentsInChildren<Component>(b.IncludeInactive)).Where(concrete.IsInstanceOfType).Cast<object>();
                    return (b.Kind == FromKind.ComponentInHierarchy ? found.Take(1) : found).ToList();
                default:
                    return new List<object> { Construct(concrete, args) };
            }
        }

        internal object CreateNew(Type type, List<Arg> args)
        {
            var o = Construct(type, args);
            InjectMembers(o, args);
            return o;
        }

        private object Construct(Type type, List<Arg> args)
        {
            // Takes the public constructor with the most parameters and ignores [Inject] on
            // constructors, which Zenject uses to choose among several.
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (ctor == null)
            {
                return Activator.CreateInstance(type, true);
            }
            var values = ctor.GetParameters().Select(p => ResolveMember(p.ParameterType, p.HasDefaultValue, type, args)).ToArray();
            return Call(() => ctor.Invoke(values));
        }

        private static object Call(Func<object> action)
        {
            try
            {
                return action();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        private void InjectMembers(object target, List<Arg> args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var chain = new List<Type>();
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (var t in chain)
            {
                foreach (var f in t.GetFields(flags))
                {
                    var a = f.GetCustomAttribute<InjectAttribute>();
                    if (a != null)
                    {
                        f.SetValue(target, ResolveMember(f.FieldType, a.Optional, t, args));
                    }
                }
                foreach (var p in t.GetProperties(flags))
                {
                    var a = p.GetCustomAttribute<InjectAttribute>();
                    if (a == null)
                    {
                        continue;
                    }
                    var value = ResolveMember(p.PropertyType, a.Optional, t, args);
                    if (p.SetMethod != null)
                    {
                        Call(() => { p.SetValue(target, value); return null; });
                    }
                    else
                    {
                        t.GetField($"<{p.Name}>k__BackingField", flags)?.SetValue(target, value);
                    }
                }
            }
            foreach (var t in chain)
            {
                foreach (var m in t.GetMethods(flags).Where(x => x.GetCustomAttribute<InjectAttribute>() != null))
                {
                    var values = m.GetParameters().Select(p => ResolveMember(p.ParameterType, p.HasDefaultValue || p.GetCustomAttribute<InjectAttribute>()?.Optional == true, t, args)).ToArray();
                    Call(() => m.Invoke(target, values));
                }
            }
        }

        private object ResolveMember(Type type, bool optional, Type forType, List<Arg> args)
        {
            var arg = args.FirstOrDefault(a => type.IsAssignableFrom(a.Type));
            if (arg != null)
            {
                // Each argument is used at most once; unlike Zenject, which throws on passed
                // arguments that no member takes, leftovers here raise no error.
                args.Remove(arg);
                return arg.Value;
            }
            if (type == typeof(DiContainer))
            {
                return this;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return ResolveAll(type.GetGenericArguments()[0]);
            }
            foreach (var c in SelfAndAncestors())
            {
                if (!c._bindings.Any(b => b.Contracts.Contains(type)))
                {
                    continue;
                }
                var found = c.LocalInstances(type, new List<Arg>());
                if (found.Count > 1)
                {
                    throw new ZenjectException($"Found multiple matches when only one was expected for type '{type}'" + (forType == null ? "" : $" while building object with type '{forType}'"));
                }
                if (found.Count == 1)
                {
                    return found[0];
                }
                break;
            }
            if (optional)
            {
                // Gives null or the zero value even when a parameter declares another default;
                // Zenject falls back to the declared default.
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            throw new ZenjectException($"Unable to resolve '{type}'" + (forType == null ? "" : $" while building object with type '{forType}'"));
        }
    }
}
