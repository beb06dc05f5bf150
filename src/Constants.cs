namespace namespace_LORSATO
{
    /// <summary>
    /// Static holder for shared constants; no instance is ever created.
    /// </summary>
    static class Constants
    {
        /// <summary>
        /// Milliseconds a command waits after sending before it reads the answer.
        /// </summary>
        public const int AnswerWaitMs = 50;
    }
}
