// Stands in for NGUI's EventDelegate: a method of a target component, named, with fixed arguments,
// run by reflection (a button's onClick entries).
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    // Fixed arguments passed on every call, e.g. the panel a side button opens; empty for none.
    public List<object> parameters = new List<object>();

    public EventDelegate()
    {
    }

    public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters)
    {
        this.target = target;
        this.methodName = methodName;
        if (parameters != null)
        {
            this.parameters.AddRange(parameters);
        }
    }

    // Calls target.methodName(parameters...), public or private, the first method of that name
    // taking that many arguments. Returns false when there is no live target or no such method.
    public bool Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName))
        {
            return false;
        }
        int count = parameters == null ? 0 : parameters.Count;
        MethodInfo method = FindMethod(target.GetType(), methodName, count);
        if (method == null)
        {
            Debug.Log("EventDelegate: no method " + target.GetType().Name + "." + methodName + " taking " + count + " argument(s)");
            return false;
        }
        object[] args = new object[count];
        for (int i = 0; i < count; i++)
        {
            args[i] = parameters[i];
        }
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    // Runs every entry of the list in order.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].Execute();
            }
        }
    }

    public override string ToString()
    {
        return (target == null ? "(none)" : target.GetType().Name) + "." + methodName;
    }

    private static MethodInfo FindMethod(System.Type type, string name, int count)
    {
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (System.Type t = type; t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name == name && m.GetParameters().Length == count)
                {
                    return m;
                }
            }
        }
        return null;
    }
}
