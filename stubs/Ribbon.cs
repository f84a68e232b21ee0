// Stand-in for the Ribbon control library's RibbonComboBox and RibbonButton, which no package serves.
// KSzkol names them without a using, from System.Windows.Forms: a combo box whose drop-down items are
// RibbonButtons with a Text and a Value.
namespace System.Windows.Forms
{
    public class RibbonComboBox : ComboBox
    {
        public RibbonComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public ObjectCollection DropDownItems { get { return Items; } }
    }

    public class RibbonButton
    {
        public string Text { get; set; }
        public string Value { get; set; }

        public override string ToString() { return Text; }
    }
}
