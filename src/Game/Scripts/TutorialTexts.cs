/*
 * Hint strings for the tutorial's numbered parts, plus title strings for parts 3, 4 and 6. As
 * const fields, each value is baked into every use at compile time, so code built against an older
 * value keeps it until that code is rebuilt.
 */
namespace Game.Scripts
{
    /// <summary>
    /// The tutorial's hints. Text tells the steps apart by their hint, so every hint is different.
    /// </summary>
    public static class TutorialTexts
    {
        public const string Part1 = "Mine the stone: collect 10 stones";
        public const string Part2 = "Enemies are coming! Defeat one";
        public const string Part3 = "Open the workbench and craft a pickaxe";
        public const string PartTitle3 = "Pickaxe crafted! Now gather wood";
        public const string Part4 = "Craft a sword";
        public const string PartTitle4 = "Sword crafted!";
        public const string Part5 = "Kill the zombie";
        public const string Part6 = "Craft an axe";
        public const string PartTitle6 = "Axe crafted!";
        public const string Part7 = "Well done!";
        public const string Part8 = "Build the shop";
        public const string Part9 = "Upgrade your house";
        public const string Part10 = "Build a new house";
        public const string Part11 = "Go through the portal to a new location";
    }
}
