/*
 * Collectible that, when the Player-tagged collider enters it, plays the collect sound, hides
 * itself, adds the configured coin amount to the player and places a pooled star effect at its
 * position.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            ZALVALIX.Audio.Play(ZALVALIX.AudioList.Collect, ZALVALIX.AudioCategory.SoundEffect);
            gameObject.SetActive(false);
            PlayerController.instance.coin += ZALVALIX.ScriptableSingleton<GameConfig>.instance.game.coinGivenAmount;

            var effect = ZALVALIX.Pool.GetPool<Transform>(ZALVALIX.PoolList.CFXM2_PickupStar);
            effect.transform.position = transform.position;
        }
    }
}
