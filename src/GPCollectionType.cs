/*
 * Two collection kinds for scores: GLOBAL (0) and FRIENDS (1).
 */
using UnityEngine;

public enum GPCollectionType {
    GLOBAL,
    FRIENDS
}
