/*
 * Kinds of tracked counters and checks; None is -1 and the rest count up from 0.
 */
using UnityEngine;

public enum AdditionalTypeControlValue {None=-1,CountSpentFood,CountFishCatch,CountAllAction,CountProductFromWood,CountGoToMine,CountCarUse,CounKitchentUse,availabilityFinLocRes}
