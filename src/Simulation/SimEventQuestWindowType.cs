namespace Simulation
{
    /// <summary>
    /// Tab ids of the event quest window (the quest data's tab): story, battle and high-level
    /// events, as the banners open them.
    /// </summary>
    public static class SimEventQuestWindowType
    {
        public const int Story = 1;
        public const int Battle = 2;
        public const int High = 3;
    }
}
