/*
 * Base for the xunit test classes: the constructor sends console output into a shared writer and
 * starts the program, Do runs scripted commands in order, and Find fetches a live scene object by
 * type.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example afresh, with the console captured.</summary>
public abstract class GameTest
{
    protected StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        Program.Start();
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    protected static T Find<T>()
    {
        return (T)(object)UnityEngine.Object.FindObjectOfType(typeof(T));
    }
}
