// Stands in for the NGUI UI kit's EventDelegate: a method named on a behaviour, with parameter
// values, called later by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public class Parameter
    {
        public object value;
    }

    MonoBehaviour mTarget;
    string mMethodName;
    MethodInfo mMethod;

    public Parameter[] parameters { get; private set; }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; Bind(); }
    }

    public string methodName
    {
        get { return mMethodName; }
        set { mMethodName = value; Bind(); }
    }

    // Finds the method (any visibility, base classes too) once both target and name are known and
    // sizes the parameters from it.
    void Bind()
    {
        mMethod = null;
        parameters = null;
        if ((object)mTarget == null || mMethodName == null) return;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name == mMethodName) { mMethod = m; break; }
            }
        }
        if (mMethod == null) throw new MissingMethodException(mTarget.GetType().Name, mMethodName);
        parameters = new Parameter[mMethod.GetParameters().Length];
        for (int i = 0; i < parameters.Length; i++) parameters[i] = new Parameter();
    }

    // Calls the method with the parameter values; nothing when the target is gone.
    public void Execute()
    {
        if (mTarget == null || mMethod == null) return;
        object[] args = new object[parameters.Length];
        for (int i = 0; i < args.Length; i++) args[i] = parameters[i].value;
        mMethod.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}
