/*
 * Declares a void callback type that receives a BaseControl.
 */
namespace PelsaZa.Custom_Panel
{
    public delegate void delegateSettingsChanged(BaseControl baseControl);
}
