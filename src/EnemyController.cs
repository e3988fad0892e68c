/*
 * Drives one pooled enemy. Each frame, Update either walks it toward the player or, once it is
 * within attackRange, starts an attack. The attack ends only when EnemyEvent or EnemySpawner calls
 * CompleteAttack and then UpdateStateMachine, which sends the enemy back to chasing. The nested
 * EnemyView turns movement and attacks into facing and animator bools, and EnemyModel holds the
 * tuning numbers. A health drop starts a color flash on bodyPaths and updates the health bar
 * shader; health at zero or below calls Death, which deactivates the object and rolls for item
 * drops.
 */
using DG.Tweening;
using ZALVALIX;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class EnemyController : MonoBehaviour {

    //Tag
    public const string WallTag = "Wall";
    public const string EnemyTag = "Enemy";

    //FlashEffect Color
    public Color flashColor;
    /// <summary>
    /// The damage flash recolors every renderer in this list, and OnEnable resets them all to
    /// white.
    /// </summary>
    public List<SpriteRenderer> bodyPaths;
    public SpriteRenderer healthBar;

    /// <summary>
    /// Holds the animator, which Cache finds once among the children when Start runs; until then
    /// animator is null.
    /// </summary>
    public sealed class EnemyView
    {
        //Reference
        public EnemyController controller;
        public Animator animator;

        public void Cache(EnemyController controller)
        {
            this.controller = controller;
            animator = controller.GetComponentInChildren<Animator>();
        }

        /// <summary>
        /// Facing depends only on the sign of x. A positive x faces Right with a 180 degree turn
        /// about y; anything else faces Left with no turn. The Moving bool is set once here, and
        /// nothing in this class clears it.
        /// </summary>
        public void Move(Vector3 direction)
        {
            //Change Direction
            controller.direction = direction.x > 0 ? PlayerController.MoveDirection.Right : PlayerController.MoveDirection.Left;

            //Turn Around
            controller.transform.rotation = Quaternion.Euler(0, direction.x > 0 ? 180 : 0, 0);

            //Animation
            if (!animator.GetBool("Moving")) animator.SetBool("Moving", true);
        }

        public void Attack()
        {
            // The guard keeps the attack sound from replaying while an attack animation is already
            // set.
            if (!animator.GetBool("Attacking"))
            {
                //Animation
                animator.SetBool("Attacking", true);
                Audio.Play(AudioList.EnemyAttack, AudioCategory.SoundEffect);
            }
        }

        public void CompleteAttack()
        {
            // EnemySpawner calls CompleteAttack on an enemy straight from the pool, which may not
            // have run Start yet, so animator can still be unset.
            if (animator != null)
                animator.SetBool("Attacking", false);
        }

    }

    [System.Serializable]
    public sealed class EnemyModel
    {
        //Basic Properties
        public int startHealth;
        public int damage;
        public float moveSpeed;
        public float chaseSpeed;
        public float attackRange;
        public float moveUpRange;
        public float moveHorizontalRange;
    }

    public EnemyView view = new EnemyView();
    public EnemyModel model = new EnemyModel();

    //Unity Component Reference
    private Rigidbody2D _body;
    public Rigidbody2D body
    {
        get
        {
            // Fetches the Rigidbody2D on first use and reuses it afterwards.
            return _body ?? (_body = GetComponent<Rigidbody2D>());
        }
    }

    [SerializeField, ReadOnly] private int _health = 100;
    /// <summary>
    /// Progress from 0 to 1 of the knockback easing in FixedUpdate.
    /// </summary>
    private float t;
    /// <summary>
    /// float.MaxValue marks that no easing is running; otherwise this holds the x velocity the
    /// easing started from.
    /// </summary>
    private float startVelocity = float.MaxValue;

    public enum StateMachine
    {
        FindPlayer,
        AttackPlayer
    }


    [ReadOnly, SerializeField] private StateMachine stateMachine;
    [ReadOnly, SerializeField] private PlayerController.MoveDirection direction;
    /// <summary>
    /// Set by Attack and cleared by CompleteAttack; UpdateStateMachine maps this flag to the state.
    /// </summary>
    [ReadOnly, SerializeField] public bool isAttacking;

    public int Health
    {
        get
        {
            return _health;
        }
        set
        {
            // Flashes only when health drops, not on the reset in OnEnable.
            if (value < _health) Flash();
            _health = value;
            // The shader gets the remaining share of health, e.g. 30 of a startHealth of 100 gives
            // 0.3.
            healthBar.material.SetFloat("_InverseHorizontal", (float)_health / model.startHealth);
            //Die
            if (_health <= 0) Death();
        }
    }

    private void OnEnable()
    {
        // Restores full health each time a pooled enemy is reactivated.
        if (model != null) Health = model.startHealth;
        if (UI.instance)
            bodyPaths.ForEach(b =>
            {
                // Resets any tint a flash may have left on the body.
                b.color = Color.white;
            });
    }

    private void Flash()
    {
        if (UI.instance)
            EaCorountine.Invoke(OnEnemyDamaged(Color.white, flashColor, true), UI.instance);
    }

    private void FixedUpdate()
    {
        // Any nonzero horizontal velocity (from a hit) is eased to zero over about one second; a new
        // hit, seen as a velocity other than the last step's, starts the easing again.
        if (body.velocity.x != 0)
        {
            // A new easing starts when none is running, or when the velocity no longer matches
            // what the last step set, meaning something else changed it. On the step that starts
            // an easing, the velocity is left as it is.
            if (startVelocity == float.MaxValue || body.velocity.x != Vector3.Lerp(Vector3.right * startVelocity, Vector3.zero, t).x)
            {
                startVelocity = body.velocity.x;
                t = 0;
            }
            else
            {
                t += Time.deltaTime;
                // Lerp clamps t to 1, and the y of the lerped vector is 0, so every eased step
                // also zeroes vertical velocity. Example: a start of 10 with a 0.02 s physics step
                // gives 9.8, then 9.6, and reaches 0 after 50 steps.
                body.velocity = Vector3.Lerp(Vector3.right * startVelocity, Vector3.zero, t);
                if (t >= 1)
                {
                    // Once t reaches 1 the velocity is zero, so the check above stays idle until
                    // the next hit.
                    startVelocity = float.MaxValue;
                }
            }
        }
    }

    /// <summary>
    /// Blends every body renderer from startColor to targetColor over 1/flashSpeed seconds. With
    /// callback true it then restarts itself reversed with callback false, so each flash goes out
    /// and back exactly once.
    /// </summary>
    private IEnumerator OnEnemyDamaged(Color startColor, Color targetColor, bool callback)
    {
        var t = 0f;
        while (t < 1)
        {
            // For example, a flashSpeed of 4 finishes each half in about 0.25 s.
            t += Time.deltaTime * GameConfig.instance.game.flashSpeed;
            var target = Color.Lerp(startColor, targetColor, t);
            bodyPaths.ForEach(bp =>
            {
                bp.color = target;
            });
            yield return new WaitForEndOfFrame();
        }
        if (callback)
        {
            EaCorountine.Invoke(OnEnemyDamaged(targetColor, startColor, false), UI.instance);
        }
    }

    private void Death()
    {
        //Death Effect
        gameObject.SetActive(false);
        Pool.GetPool<Transform>(PoolList.CFX2_EnemyDeathGhost, true).transform.position = transform.position;

        //Spawn Stuff
        var coinChance = Random.Range(0, 100);
        var heartChance = Random.Range(0, 100);
        var bulletChance = Random.Range(0, 100);

        Audio.Play(AudioList.Death, AudioCategory.SoundEffect);

        PlayerController.instance.score += GameConfig.instance.game.scoreGivenAmount;

        if (GameConfig.instance.game.heartSpawnRate > heartChance)
        {
            var heart = Pool.GetPool<Transform>(PoolList.Heart, true);
            heart.transform.position = transform.position;
        }

        if (GameConfig.instance.game.coinSpawnRate > coinChance)
        {
            var coin = Pool.GetPool<Transform>(PoolList.Coin, true);
            coin.transform.position = transform.position + Vector3.up * 2;
        }
        if (GameConfig.instance.game.bulletSpawnRate > bulletChance)
        {
            var bullet = Pool.GetPool<Transform>(PoolList.Bullet_Item, true);
            bullet.transform.position = transform.position + Vector3.up;
        }
    }

    // Start is called before the first frame update
    void Start () {
        // The view must be cached here before Update drives movement and attacks through it.
        view.Cache(this);
	}

    #region Enemy Action
    /// <summary>
    /// Enemy Move action
    /// </summary>
    private void Move()
    {
        //Move Direction
        Vector3 horzDirection = PlayerController.instance.transform.position.x > transform.position.x ? Vector3.right : Vector3.left;
        Vector3 yDirection = PlayerController.instance.transform.position.y > transform.position.y ? Vector3.up : Vector3.down;
        // Horizontal movement stops within moveHorizontalRange of the player, and facing is then
        // left unchanged; vertical movement stops within moveUpRange. Example: enemy at (0,0),
        // player at (5,3), ranges 1 and 0.5: it moves right at moveSpeed and up at chaseSpeed per
        // second.
        if (Mathf.Abs(transform.position.x - PlayerController.instance.transform.position.x) < model.moveHorizontalRange)
        {
            horzDirection = Vector3.zero;
        }
        else
        {
            view.Move(horzDirection);
        }

        if(Mathf.Abs(transform.position.y - PlayerController.instance.transform.position.y) <= model.moveUpRange)
        {
            yDirection = Vector3.zero;
        }

        //Update World Position
        transform.position += (horzDirection * model.moveSpeed + yDirection * model.chaseSpeed) * Time.deltaTime;
    }

    /// <summary>
    /// Attack Action
    /// </summary>
    private void Attack()
    {
        isAttacking = true;
        view.Attack();
    }

    public void CompleteAttack()
    {
        this.isAttacking = false;
        view.CompleteAttack();
    }

    /// <summary>
    /// Recomputes state only from isAttacking.
    /// </summary>
    public void UpdateStateMachine()
    {
        // Called after CompleteAttack, so it normally sets FindPlayer; a true isAttacking keeps
        // AttackPlayer.
        stateMachine = isAttacking ? StateMachine.AttackPlayer : StateMachine.FindPlayer;
    }

    private void Update()
    {
        // Distance is what moves the enemy into AttackPlayer, and only UpdateStateMachine moves it
        // out. Until its attack is completed from outside, the enemy stands still.
        switch (stateMachine)
        {
            case StateMachine.FindPlayer:
               //Move To Player
               Move();
                //Update State Machine
                if (Vector3.Distance(transform.position, PlayerController.instance.transform.position) <= model.attackRange)
                {
                    // The enemy has already moved this frame, so the distance reflects its new
                    // position.
                    stateMachine = StateMachine.AttackPlayer;
                }
                break;
            case StateMachine.AttackPlayer:
                // Starts the attack only once; the flag blocks a restart while the animation runs.
                if (!isAttacking) Attack();
                break;
        }
    }
    #endregion
}
