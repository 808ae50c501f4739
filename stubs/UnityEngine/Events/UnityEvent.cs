// Stands in for the Unity engine's events part: UnityEvent with runtime listeners and inspector-wired (persistent) ones.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        sealed class PersistentCall { public Object target; public string method; public object argument; }

        readonly List<PersistentCall> persistent = new List<PersistentCall>();
        readonly List<Delegate> listeners = new List<Delegate>();

        // Stand-in only: an inspector-wired call, made by name by reflection (0 parameters, or 1 taking the event's or the fixed argument).
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            persistent.Add(new PersistentCall { target = target, method = methodName, argument = argument });

        public void RemoveAllListeners() => listeners.Clear();
        protected void Add(Delegate d) => listeners.Add(d);
        /// <summary>
        /// Only the last listener equal to d is removed, so a listener added twice still runs once,
        /// whereas Unity's RemoveListener removes every matching call.
        /// </summary>
        protected void Remove(Delegate d) { int i = listeners.LastIndexOf(d); if (i >= 0) listeners.RemoveAt(i); }

        // Persistent calls first, then the runtime listeners in the order they were added.
        protected void InvokeAll(object[] args)
        {
            foreach (var call in persistent.ToArray())
            {
                if (call.target == null) continue;
                MethodInfo m = null;
                object[] callArgs = null;
                foreach (var x in call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (x.Name != call.method) continue;
                    int n = x.GetParameters().Length;
                    if (n == 1 && (call.argument != null || args.Length == 1))
                    {
                        var p = x.GetParameters()[0].ParameterType;
                        var arg = call.argument ?? args[0];
                        m = x;
                        callArgs = new[] { arg is IConvertible && !p.IsInstanceOfType(arg) && (p.IsPrimitive || p == typeof(string)) ? Convert.ChangeType(arg, p) : arg };
                        break;
                    }
                    if (n == 0 && call.argument == null) { m = x; callArgs = new object[0]; }
                }
                if (m == null) { Debug.LogError($"Persistent call {call.target.GetType().Name}.{call.method} not found"); continue; }
                m.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, callArgs, null);
            }
            foreach (var d in listeners.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        // A copy for Object.Instantiate: persistent calls kept (targets inside the copied tree re-pointed), runtime listeners not.
        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var call in persistent)
                copy.persistent.Add(new PersistentCall { target = (Object)Cloner.MapTarget(call.target, map), method = call.method, argument = call.argument });
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => InvokeAll(new object[0]);
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 });
    }
}
