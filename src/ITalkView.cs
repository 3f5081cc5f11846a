using System.Collections.Generic;

using Fensalix.Character;
using Fensalix.Talk.Model;
using HeavisideCreations.Time;

namespace Fensalix.Talk.View {
    /// <summary>
    /// View that plays talk commands. It follows the pause of the topic player playing on it.
    /// </summary>
    public interface ITalkView : IPausable {
        bool NeedsWait { get; }
        bool CanOpenSmartPhone { get; }
        void InitializeView(IControllableCharacterCollection characterCollection, IReadOnlyDictionary<string, IChoiceMaster> choiceMasterDictionary);
        void SetSkipEnabled(bool isSkipEnabled);
        void PlayCommand(ITalkCommand command, bool isImmediate);
    }
}
