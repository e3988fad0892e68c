using UnityEngine;

public class Coin : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            KR.Audio.Play(KR.AudioList.Collect, KR.AudioCategory.SoundEffect);
            // Deactivating first stops further trigger callbacks, so the coin is not counted again
            // on the same contact.
            gameObject.SetActive(false);
            PlayerController.instance.coin += KR.ScriptableSingleton<GameConfig>.instance.game.coinGivenAmount;

            var p = KR.Pool.GetPool<Transform>(KR.PoolList.CFXM2_PickupStar);
            p.transform.position = transform.position;
        }
    }
}
