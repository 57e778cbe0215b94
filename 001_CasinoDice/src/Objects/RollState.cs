namespace CasinoDice.Objects
{
    /// <summary>
    /// The state of the die in a roll.
    /// </summary>
    public enum RollState
    {
        /// <summary>
        /// Explicit -1 makes the following members 0, 1 and 2.
        /// </summary>
        Roll0 = -1,
        Roll1,
        Roll2,
        Roll3
    }
}
