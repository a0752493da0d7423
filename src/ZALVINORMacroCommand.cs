/*
 * A command made of sub-commands that run in the order they were added.
 */
using System;
using System.Collections.Generic;

public class ZALVINORMacroCommand : ZALVINORSimpleCommand
{
    private List<IGIICommand> _subCommands = new List<IGIICommand>();

    public ZALVINORMacroCommand(string name) : base(name)
    {
    }

    public void AddSubCommand(IGIICommand command)
    {
        _subCommands.Add(command);
    }

    public void AddSubCommand(string name, Action execution)
    {
        AddSubCommand(new ZALVINORSimpleCommand(name, execution));
    }

    public override void Execute()
    {
        base.Execute();
        foreach (var command in _subCommands)
        {
            command.Execute();
        }
    }
}
