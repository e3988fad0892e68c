using System.Collections.Generic;
using ZALVALIX;

/// <summary>
/// Game settings, loaded once from Resources/GameConfig.
/// </summary>
public class GameConfig : ScriptableSingleton<GameConfig>
{
    [System.Serializable]
    public class Game
    {
        //Pickups
        public int heartGivenAmount;
        public int coinGivenAmount;
        public int bulletGivenAmount;
        public int scoreGivenAmount;
        public int reviveCost;

        //Drop chances, in percent
        public int heartSpawnRate;
        public int coinSpawnRate;
        public int bulletSpawnRate;

        //Effects
        public float knockForce;
        public float flashSpeed;

        public List<EnemySkin.Skin> skins;
    }

    public Game game;
}
