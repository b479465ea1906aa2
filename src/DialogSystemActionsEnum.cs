using UnityEngine;
using System;

/// <summary>
/// Vyctova konstanta pro akce dialogove soustavy.
/// </summary>
[Serializable]
public enum DialogSystemActionsEnum{
    /// <summary>
    /// Zahaji dialog.
    /// </summary>
    StartDialog,
    /// <summary>
    /// Preskoci dialog.
    /// </summary>
    SkipCurrentDialog,
    /// <summary>
    /// Pouzije se spravna odpoved v moznosti.
    /// </summary>
    ContinueInCurrentDialog,
}
