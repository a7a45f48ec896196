/*
 * Lists app request action kinds, with Undefined as a fallback value.
 */
using UnityEngine;

public enum FBAppRequestActionType
{
    Send,
    AskFor,
    Turn,
    Undefined
}
