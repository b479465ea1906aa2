/*
 * Outcomes of adding a player profile: one success value, then one value for each reason the name
 * or the profile count is refused; values start at 1, so zero matches no member.
 */
using UnityEngine;

public enum AddProfileResultEnum {

    /// <summary>
    /// Pod, jmeno bylo spravne.
    /// </summary>
    Succefull = 1,

    /// <summary>
    /// Nebylo zadano zadne jmeno.
    /// </summary>
    EmptyName = 2,

    /// <summary>
    /// Profil s danym jmenem jiz existuje.
    /// </summary>
    DuplicitName = 3,

    /// <summary>
    /// Profil obsahuje nezadouci znaky.
    /// </summary>
    WrongCharacters = 4,

    /// <summary>
    /// Profil obsahuje prilis dlouhe jmeno.
    /// </summary>
    NameTooLong = 5,

    /// <summary>
    /// Prilis mnoho profilu v hre.
    /// </summary>
    TooManyProfiles = 6,
}
