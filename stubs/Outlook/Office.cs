// Stand-in for Office's command bars (Microsoft.Office.Core) as Outlook's explorer shows them:
// Outlook can't be had here. One bar holds its buttons in memory; Execute plays a click.
namespace Microsoft.Office.Core
{
    using System.Collections.Generic;

    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4, msoBarPopup = 5, msoBarMenuBar = 6 }

    public enum MsoControlType { msoControlButton = 1 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public interface CommandBars
    {
        CommandBar Add(object Name, object Position, object MenuBar, object Temporary);
    }

    public interface CommandBar
    {
        string Name { get; }
        MsoBarPosition Position { get; set; }
        int RowIndex { get; set; }
        int Top { get; set; }
        int Left { get; set; }
        bool Visible { get; set; }
        CommandBarControls Controls { get; }
    }

    public interface CommandBarControls
    {
        CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary);
    }

    public interface CommandBarControl
    {
        string Caption { get; set; }
        string Tag { get; set; }
        void Execute();
    }

    public interface CommandBarButton : CommandBarControl
    {
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    public class CommandBarsClass : CommandBars
    {
        private readonly List<CommandBar> _Bars = new List<CommandBar>();

        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            CommandBarClass bar = new CommandBarClass((string)Name, (MsoBarPosition)Position);
            _Bars.Add(bar);
            return bar;
        }
    }

    public class CommandBarClass : CommandBar, CommandBarControls
    {
        private readonly List<CommandBarControl> _Controls = new List<CommandBarControl>();

        public CommandBarClass(string name, MsoBarPosition position)
        {
            Name = name;
            Position = position;
        }

        public string Name { get; private set; }
        public MsoBarPosition Position { get; set; }
        public int RowIndex { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public bool Visible { get; set; }

        public CommandBarControls Controls { get { return this; } }

        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarButtonClass button = new CommandBarButtonClass();
            _Controls.Add(button);
            return button;
        }
    }

    public class CommandBarButtonClass : CommandBarButton
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public string Caption { get; set; }
        public string Tag { get; set; }

        public void Execute()
        {
            bool cancelDefault = false;
            _CommandBarButtonEvents_ClickEventHandler handler = Click;
            if (handler != null) handler(this, ref cancelDefault);
        }
    }
}
