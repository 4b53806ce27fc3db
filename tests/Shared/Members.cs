// Shared by the WinForms test projects (linked into each): reaches a program's private fields and methods.
using System;
using System.Reflection;

/// <summary>Reads private fields and calls private methods of an object, declared by its class or a base class (of a type: its static ones).</summary>
static class Members
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static T Get<T>(object owner, string name)
    {
        for (Type type = owner.GetType(); ; type = type.BaseType)
            if (type.GetField(name, Any) != null)
                return (T)type.GetField(name, Any).GetValue(owner);
    }

    public static object Call(object owner, string name, params object[] args)
    {
        for (Type type = owner as Type ?? owner.GetType(); ; type = type.BaseType)
            foreach (MethodInfo method in type.GetMethods(Any))
                if (method.Name == name && method.GetParameters().Length == args.Length)
                    return method.Invoke(owner is Type ? null : owner, args);
    }
}
