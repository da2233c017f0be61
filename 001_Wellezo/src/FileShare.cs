/*
 * Share flags; ReadWrite (3) is Read | Write, while Delete is 4 and Inheritable 16.
 */
using System;

[Flags]
public enum FileShare
{        
    None            = 0,
    Read            = 1,
    Write           = 2,
    ReadWrite       = 3,
    Delete          = 4,
    Inheritable     = 16,
}
