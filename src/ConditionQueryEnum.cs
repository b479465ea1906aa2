/*
 * Condition queries: whether all pre- or postconditions are or are not fulfilled, or whether one
 * condition is.
 */
using UnityEngine;

public enum ConditionQueryEnum{

    AllPreconditionsFulfilled,
    AllPreconditionsNotFulfilled,
    AllPostconditionsFulfilled,
    AllPostconditionsNotFulfilled,
    IsConditionFulfilled,
}
