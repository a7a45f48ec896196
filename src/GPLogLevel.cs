/*
 * Log levels with explicit values 0 to 3, VERBOSE to ERROR.
 */
using UnityEngine;

public enum GPLogLevel
{
    VERBOSE = 0,
    INFO = 1,
    WARNING = 2,
    ERROR = 3		
}
