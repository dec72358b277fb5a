using System;
using TMPro;

namespace Game.UI
{
    /// <summary>
    /// Number of potions of one type held on the gameplay screen and the label that shows it.
    /// </summary>
    [Serializable]
    public class PotionCount
    {
        public int count;
        public TextMeshProUGUI text;
    }
}
