/// <summary>
/// TextDictionary.messages is indexed by this value, so its order must match it.
/// </summary>
public enum TextMessages
{
    DuplicateUsername,
    Unsubscribe,
    UnsubscribeDone,
    Subscribe,
    ConfirmPhoneNumber,
    CongratsOnSubscribe,
    WantToSelectMorgageItem,
    NotPayingMorgageConsequenses,
    CannotBeNull,
    MustBeLongerThan3Letters,
    MustBeShorterThan15Letters,
}
