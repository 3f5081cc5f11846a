using HeavisideCreations.UI.Menu;

namespace Fensalix.Talk.View {
    /// <summary>
    /// Presenter of the message log screen, driven like a menu.
    /// </summary>
    public interface IMessageLogPresenter : IMenuPresenter {
    }
}
