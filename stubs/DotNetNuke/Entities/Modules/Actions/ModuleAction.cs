// Stand-in for DotNetNuke.Entities.Modules.Actions (the DNN host): the actions a module
// control offers (IActionable.ModuleActions), which the host's page shows as links.
using System.Collections;
using DotNetNuke.Security;

namespace DotNetNuke.Entities.Modules.Actions
{
    /// <summary>The command names of the usual actions.</summary>
    public class ModuleActionType
    {
        public const string AddContent = "AddContent.Action";
        public const string EditContent = "EditContent.Action";
        public const string ModuleSettings = "ModuleSettings.Action";
    }

    public class ModuleAction
    {
        public ModuleAction(int ID, string Title, string CmdName, string CmdArg, string Icon, string Url, bool UseActionEvent, SecurityAccessLevel Secure, bool Visible, bool NewWindow)
        {
            this.ID = ID;
            this.Title = Title;
            CommandName = CmdName;
            CommandArgument = CmdArg;
            this.Icon = Icon;
            this.Url = Url;
            this.UseActionEvent = UseActionEvent;
            this.Secure = Secure;
            this.Visible = Visible;
            this.NewWindow = NewWindow;
        }

        public int ID { get; set; }
        public string Title { get; set; }
        public string CommandName { get; set; }
        public string CommandArgument { get; set; }
        public string Icon { get; set; }
        public string Url { get; set; }
        public bool UseActionEvent { get; set; }

        /// <summary>Who may use the action.</summary>
        public SecurityAccessLevel Secure { get; set; }

        public bool Visible { get; set; }
        public bool NewWindow { get; set; }
    }

    public class ModuleActionCollection : CollectionBase
    {
        public ModuleAction this[int index]
        {
            get { return (ModuleAction)List[index]; }
        }

        public int Add(ModuleAction value)
        {
            return List.Add(value);
        }

        public ModuleAction Add(int ID, string Title, string CmdName, string CmdArg, string Icon, string Url, bool UseActionEvent, SecurityAccessLevel Secure, bool Visible, bool NewWindow)
        {
            var action = new ModuleAction(ID, Title, CmdName, CmdArg, Icon, Url, UseActionEvent, Secure, Visible, NewWindow);
            Add(action);
            return action;
        }
    }
}
