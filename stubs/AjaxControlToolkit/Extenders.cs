// Stand-in for the AjaxControlToolkit extenders that the pages' markup uses; the toolkit is not
// served by any registry here. Only the members the markup sets are kept.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    // Base of both extenders: the ID of the TextBox it extends.
    public abstract class ExtenderControlBase : Control
    {
        public string TargetControlID { get; set; }

        protected TextBox TargetTextBox
        {
            get { return NamingContainer.FindControl(TargetControlID) as TextBox; }
        }
    }

    // Leaves its TextBox for a date typed in Format (dd/MM/yyyy on these pages), shown as its hint.
    public class CalendarExtender : ExtenderControlBase
    {
        public string Format { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            TextBox target = TargetTextBox;
            if (target != null && !string.IsNullOrEmpty(Format) && target.Attributes["placeholder"] == null)
                target.Attributes["placeholder"] = Format;
        }
    }

    // Shows WatermarkText as the placeholder of its TextBox.
    public class TextBoxWatermarkExtender : ExtenderControlBase
    {
        public string WatermarkText { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            TextBox target = TargetTextBox;
            if (target != null)
                target.Attributes["placeholder"] = WatermarkText;
        }
    }
}
