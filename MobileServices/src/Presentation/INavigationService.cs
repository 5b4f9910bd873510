/*
 * Navigation by storyboard id: push a screen, or pop back to the root, where the id may be left
 * null.
 */
namespace Mobile.Services.Presentation
{
    public interface INavigationService
    {
        void Push(string storyboardId);

        void PopToRoot(string storyboardId = null);
    }
}
