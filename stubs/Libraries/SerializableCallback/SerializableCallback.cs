// Stand-in for the SerializableCallback package's SerializableCallback<TReturn> (the package can't be had here).
using System;
using System.Reflection;

/// <summary>
/// A method of a target object, chosen by name, with the arguments to call it with; set in the
/// inspector in the editor, here by code: new Condition { target = x, methodName = "HaveMoney", args = new object[] { 100 } }.
/// </summary>
[Serializable]
public class SerializableCallback<TReturn>
{
    public UnityEngine.Object target;
    public string methodName;
    public object[] args = new object[0];

    /// <summary>
    /// Calls the target's method of that name that takes as many arguments as args holds, and
    /// returns what it returns.
    /// </summary>
    public TReturn Invoke()
    {
        foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (method.Name == methodName && method.GetParameters().Length == args.Length)
                return (TReturn)method.Invoke(target, args);
        }
        throw new MissingMethodException(target.GetType().Name, methodName);
    }
}
