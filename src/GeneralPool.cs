/*
 * Pools copies of pushed prototypes. TakeInstance hands out a member of that prototype that was
 * returned to the pool, or a new copy of the prototype, made under the prototype's parent.
 */
using System.Collections.Generic;
using FENRADEX.Core.Architecture.Pool;
using UnityEngine;

public class GeneralPool
{
    private readonly List<GeneralPoolMember> prototypes = new List<GeneralPoolMember>();
    private readonly List<List<GeneralPoolMember>> members = new List<List<GeneralPoolMember>>();

    /// <summary>
    /// Registers the prototype once and gives it its id; the prototype itself joins its members.
    /// </summary>
    public void PushPrototype(GeneralPoolMember prototype)
    {
        int id = prototypes.IndexOf(prototype);
        if (id < 0)
        {
            id = prototypes.Count;
            prototypes.Add(prototype);
            members.Add(new List<GeneralPoolMember> { prototype });
        }

        prototype.PrototypeId = id;
    }

    /// <summary>
    /// Null when the id is unknown or its prototype was destroyed.
    /// </summary>
    public GeneralPoolMember TakeInstance(int prototypeId)
    {
        if (prototypeId < 0 || prototypeId >= prototypes.Count || prototypes[prototypeId] == null)
        {
            return null;
        }

        var list = members[prototypeId];
        list.RemoveAll(member => member == null);
        var instance = list.Find(member => member.InPool);
        if (instance == null)
        {
            var prototype = prototypes[prototypeId];
            instance = Object.Instantiate(prototype, prototype.transform.parent);
            instance.PrototypeId = prototypeId;
            instance.Pool = this;
            list.Add(instance);
        }

        instance.InPool = false;
        return instance;
    }
}
