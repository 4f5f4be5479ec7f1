using UnityEngine;

namespace Assets.Scripts.Helpers
{
    /// <summary>
    /// The game's language; Interface picks the Korean font by it.
    /// </summary>
    public static class Localizator
    {
        public static SystemLanguage defaultLanguage = Application.systemLanguage;
    }
}
