namespace ZALVALIX
{
    /// <summary>
    /// Saved ints, kept by UnityEngine.PlayerPrefs.
    /// </summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value);
        }
    }
}
