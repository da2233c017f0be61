/*
 * Flags for file access; ReadWrite (3) is Read | Write combined.
 */
using System;

[Flags]
public enum FileAccess
{
    Read        = 1,
    Write        = 2,
    ReadWrite    = 3,
}
