// Stand-in for Office's command bars (Microsoft.Office.Core) as Outlook's explorer shows them:
// Outlook can't be had here. Bars and their buttons are kept in memory.
namespace Microsoft.Office.Core
{
    /// <summary>
    /// Bars and buttons only hold their properties; nothing is drawn or remembered.
    /// </summary>
    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4, msoBarPopup = 5, msoBarMenuBar = 6 }

    public enum MsoControlType { msoControlButton = 1 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public interface CommandBars
    {
        CommandBar Add(object Name, object Position, object MenuBar, object Temporary);
    }

    public interface CommandBar
    {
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
    }

    public interface CommandBarButton : CommandBarControl
    {
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    public class CommandBarsClass : CommandBars
    {
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            // Only Position is used, cast to MsoBarPosition; Office also accepts it missing.
            return new CommandBarClass((MsoBarPosition)Position);
        }
    }

    public class CommandBarClass : CommandBar, CommandBarControls
    {
        public CommandBarClass(MsoBarPosition position)
        {
            Position = position;
        }

        public MsoBarPosition Position { get; set; }
        public int RowIndex { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public bool Visible { get; set; }

        public CommandBarControls Controls { get { return this; } }

        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            // Type is ignored: a button always comes back, unlike Office.
            return new CommandBarButtonClass();
        }
    }

    public class CommandBarButtonClass : CommandBarButton
    {
        // Nobody clicks here: the add-in's handler is kept, and never called.
#pragma warning disable CS0067
        public event _CommandBarButtonEvents_ClickEventHandler Click;
#pragma warning restore CS0067

        public string Caption { get; set; }
        public string Tag { get; set; }
    }
}
