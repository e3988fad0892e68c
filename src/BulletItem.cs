using UnityEngine;

public class BulletItem : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            KR.Audio.Play(KR.AudioList.Collect, KR.AudioCategory.SoundEffect);
            // Deactivating first stops further trigger callbacks, so ammo is not granted again by
            // the same pickup.
            gameObject.SetActive(false);
            PlayerController.instance.Bullet += KR.ScriptableSingleton<GameConfig>.instance.game.bulletGivenAmount;

            var p = KR.Pool.GetPool<Transform>(KR.PoolList.CFXM2_PickupStar);
            p.transform.position = transform.position;
        }
    }
}
