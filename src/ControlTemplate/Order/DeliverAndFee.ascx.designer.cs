namespace ElroVia.ControlTemplate.Order
{
    public partial class DeliverAndFee
    {
        protected global::System.Web.UI.WebControls.Repeater rptDeliver;
        protected global::System.Web.UI.WebControls.Panel pnlNoDeliver;
    }
}
