/*
 * A command that runs one action; Closure, when set, names the event the control center fires
 * after it ran.
 */
using System;

public class ZALVINORSimpleCommand : IGIICommand
{
    public ZALVINORSimpleCommand(string name, Action execution = null)
    {
        Name = name;
        Execution = execution;
    }

    public string Name { get; private set; }

    public Action Execution { get; set; }

    public string Closure { get; set; }

    public virtual void Execute()
    {
        if (Execution != null)
        {
            Execution();
        }
    }
}
