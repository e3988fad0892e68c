/*
 * When a Player-tagged collider touches it, plays a sound, hides this pickup, adds
 * heartGivenAmount from the config to player health and places a pickup effect where it was.
 */
using ZALVALIX;
using UnityEngine;

public class Heart : MonoBehaviour
{
    public int HealthGiven;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Audio.Play(AudioList.Star,AudioCategory.SoundEffect);
            gameObject.SetActive(false);
            PlayerController.instance.Health += GameConfig.instance.game.heartGivenAmount;
            var heart = Pool.GetPool<Transform>(PoolList.CFXM2_PickupHeart, true);
            heart.transform.position = transform.position;
        }
    }
}
