namespace Fensalix.Character {
    /// <summary>
    /// Characters of the scene; the controllers only hand them on to the view.
    /// </summary>
    public interface IControllableCharacterCollection {
    }
}
