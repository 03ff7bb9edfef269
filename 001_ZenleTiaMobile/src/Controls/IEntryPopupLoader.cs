/*
 * Contract for a component that shows a given EntryPopup instance.
 */
namespace ZenleTia.Mobile.Controls
{
    public interface IEntryPopupLoader
    {
        void ShowPopup(EntryPopup reference);   
    }
}
