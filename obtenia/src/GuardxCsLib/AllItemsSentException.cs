using System;

namespace GuardxCsLib
{
    /// <summary>
    /// Every infection chosen for the lab had already been sent.
    /// </summary>
    public class AllItemsSentException : Exception
    {
    }
}
