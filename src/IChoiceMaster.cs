namespace Fensalix.Talk.Model {
    /// <summary>
    /// A choice shown during talk; the controllers only hand it on to the view.
    /// </summary>
    public interface IChoiceMaster {
    }
}
