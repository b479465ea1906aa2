/*
 * Declares an empty abstract BaseGraphNode subclass with no members.
 */
using UnityEngine;






public abstract class BaseConditionGraphNode : BaseGraphNode
{

    #region members
    #endregion

    #region properties
    #endregion

    #region private and public methods
    #endregion


}
