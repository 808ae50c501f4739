// Stand-in for the DragonBones Unity runtime's armature component (DragonBones.UnityArmatureComponent): drives its animation each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class UnityArmatureComponent : MonoBehaviour
    {
        Animation _animation;
        Armature _armature;
        readonly Dictionary<string, ListenerDelegate<EventObject>> listeners = new Dictionary<string, ListenerDelegate<EventObject>>();

        public Animation animation => _animation ??= new Animation(Dispatch);

        public Armature armature => _armature ??= new Armature(transform);

        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            listeners.TryGetValue(type, out var current);
            listeners[type] = current + listener;
        }

        public void RemoveDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (listeners.TryGetValue(type, out var current)) listeners[type] = current - listener;
        }

        void Dispatch(string type)
        {
            // Here name carries the event type; the DragonBones EventObject keeps that in type and
            // uses name for frame event names.
            if (listeners.TryGetValue(type, out var listener) && listener != null) listener(type, new EventObject { name = type });
        }

        void Update()
        {
            animation.Advance(Time.deltaTime);
        }
    }
}
