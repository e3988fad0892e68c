/*
 * Moves a pooled bullet horizontally away from whoever fired it. It disables itself when no camera
 * renders it, or when it hits an Enemy-tagged collider, where it places a blood effect and deals
 * damage through IDamageable.
 */
using ZALVALIX;
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    //Basic Properties
    public int damage;
    public float speed;
    Vector3 direction;

    //Unity Reference
    private Rigidbody2D _bulletBody;
    public Rigidbody2D bulletBody
    {
        get
        {
            return _bulletBody ?? (_bulletBody = GetComponent<Rigidbody2D>());
        }
    }

    //Shot
    public void Shot(Vector3 owner,Vector3 position)
    {
        transform.position = position;

        // Direction depends only on x: an owner to the right sends the bullet left, turned 180
        // degrees; otherwise it flies right. For example, owner x 0 and bullet x 1 give right.
        transform.rotation = Quaternion.Euler(0, owner.x > transform.position.x ? 180 : 0, 0);
        direction = owner.x  > transform.position.x ? Vector3.left : Vector3.right;
        bulletBody.velocity = direction * speed;
    }

    private SpriteRenderer _bulletRenderer;
    public SpriteRenderer bulletRenderer
    {
        get
        {
            return _bulletRenderer ?? (_bulletRenderer = GetComponent<SpriteRenderer>());
        }
    }

    private void Update()
    {
        if(!bulletRenderer.isVisible)
        {
            //Disable
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Enemy"))
        {
            //Disable
            gameObject.SetActive(false);

            //Get Blood Effect
            var bloodEffect = Pool.GetPool<Transform>(PoolList.CFXM2_BloodHeavy, true);
            bloodEffect.transform.position = transform.position;

            var damageable = collision.GetComponent<IDamageable>();
            // An enemy without IDamageable still stops the bullet and shows blood, but takes no
            // damage.
            if (damageable != null)
            {
                damageable.TakeDame(damage);
            }
        }
    }
}
