/*
 * Controls the single player. Each frame it reads the "PlayerController" joystick, moves with
 * height kept between min and max, and changes the walk animation only when input starts or stops.
 * Sword and gun attacks share one cooldown measured in real time. The Health, Bullet, score and
 * coin setters push each change to UI. At zero health, Death stops time, hides the player and
 * shows game over one real second later; reviving re-enables the player, and OnEnable restores
 * health, bullets and time scale.
 */
using DG.Tweening;
using ZALVALIX;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : Singleton<PlayerController>
{
    [System.Serializable]
    public sealed class PlayerView
    {
        [ReadOnly] public Animator animator;
        public Image healthFill;

        private PlayerController controller;

        public void Cache(PlayerController controller)
        {
            this.controller = controller;
            animator = controller.GetComponentInChildren<Animator>();
        }

        /// <summary>
        /// A positive x faces Right, and zero or negative x faces Left; the body turns 180 degrees
        /// about y only for negative x.
        /// </summary>
        public void Move(Vector3 direction)
        {
            //Change Character Direction
            controller.direction = (direction.x > 0) ? PlayerController.MoveDirection.Right : PlayerController.MoveDirection.Left;

            //Flip Character
            controller.transform.rotation = Quaternion.Euler(0, direction.x < 0 ? 180 : 0 , 0);
        }

        public void Stand()
        {
            animator.SetBool("Walking", false);
        }

        public void StartMove()
        {
            animator.SetBool("Walking", true);
        }

        public void SwordAttack()
        {
            if (!animator.GetBool("Attack")) animator.SetBool("Attack", true);
            // Both attacks share the Attack bool; SwordAttack sets AttackType to 1 and GunAttack
            // sets it to 0.
            animator.SetFloat("AttackType", 1);
        }

        public void GunAttack()
        {
            if (!animator.GetBool("Attack")) animator.SetBool("Attack", true);
            animator.SetFloat("AttackType", 0);
        }

        public void CompleteAttack()
        {
            animator.SetBool("Attack", false);
        }
    }

    [System.Serializable]
    public sealed class PlayerModel
    {
        //Basic Properties
        public int StartHealth;
        public int StartBullet;
        public float moveSpeed;
        public float attackCooldown;

        //State
        public bool isStanding;
    }

    #region Properties

    /// <summary>
    /// Vertical limits for the player; EnemySpawner also uses them as the range of enemy spawn
    /// heights.
    /// </summary>
    public float min;
    public float max;

    public DOTweenAnimation healthAlert;

    public enum MoveDirection
    {
        Left,Right
    }

    //Tag
    public const string WallTag = "Wall";
    public const string EnemyTag = "Enemy";

    //FlashEffect Color
    public Color flashColor;
    public List<SpriteRenderer> bodyPaths;

    public PlayerView view = new PlayerView();
    public PlayerModel model = new PlayerModel();

    [ReadOnly] public MoveDirection direction;

    [SerializeField, ReadOnly] private int _Bullet;
    [SerializeField, ReadOnly] private int _Health;

    public bool isAttacking
    {
        get
        {
            // Reads the animator, so attacking lasts from SwordAttack or GunAttack until
            // CompleteAttack clears the bool; Sword uses this to decide whether to deal damage.
            return view.animator.GetBool("Attack");
        }
    }

    /// <summary>
    /// Real time of the last accepted attack. It starts at 0, so the first attack waits until
    /// realtimeSinceStartup reaches attackCooldown.
    /// </summary>
    protected float lastAttackTime;
    #endregion
    #region Function
    private void Flash()
    {
        if (UI.instance)
            EaCorountine.Invoke(OnPlayerDamaged(Color.white,flashColor,true), UI.instance);
    }

    /// <summary>
    /// Blends out to targetColor and back over 1/flashSpeed seconds each way, with the reverse pass
    /// started once with callback false.
    /// </summary>
    private IEnumerator OnPlayerDamaged(Color startColor, Color targetColor,bool callback)
    {
        var t = 0f;
        while (t < 1)
        {
            t += Time.deltaTime * GameConfig.instance.game.flashSpeed;
            var target = Color.Lerp(startColor, targetColor, t);
            bodyPaths.ForEach(bp =>
            {
                bp.color = target;
            });
            yield return new WaitForEndOfFrame();
        }
        if(callback)
        {
            EaCorountine.Invoke(OnPlayerDamaged(targetColor, startColor,false), UI.instance);
        }
    }
    #endregion
    #region Getter/Setter
    public int Bullet
    {
        get
        {
            return _Bullet;
        }
        set
        {
            _Bullet = value;
            if (UI.instance)
                UI.instance.UpdateBullet();
        }
    }

    public int Health
    {
        get
        {
            return _Health;
        }
        set
        {
            //If Add Hp then disable flash
            if (_Health > value && value != 100)
            {
                Audio.Play(AudioList.Death, AudioCategory.SoundEffect);
                Flash();
            }
            // Stored after EaInt.clamp with 0 and StartHealth; the fill shows the stored share,
            // e.g. 25 of 100 gives 0.25.
            _Health = EaInt.clamp(value,0,model.StartHealth);
            view.healthFill.fillAmount = (float)_Health / model.StartHealth;
            //Die
            if (_Health <= 0) Death();
        }
    }

    private int _score;
    public int score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
            // UI.instance must exist whenever score changes; UpdateScore also saves a new best
            // score.
            UI.instance.UpdateScore();
        }
    }

    //PlayerPrefs
    public int coin
    {
        get
        {
            // Kept in ZALVALIX.PlayerPrefs under "Coin" with a default of 0, so every read and
            // write goes through that store.
            return ZALVALIX.PlayerPrefs.GetInt("Coin",0);
        }
        set
        {
            ZALVALIX.PlayerPrefs.SetInt("Coin", value);
            UI.instance.UpdateCoin();
        }
    }
    #endregion
    private void Death()
    {
        // A time scale of 0 marks that death has already run, so further zero-health sets do
        // nothing until OnEnable sets time scale back to 1.
        if (Time.timeScale <= float.Epsilon) return;
        //Death
        Time.timeScale = 0;
        Pool.GetPool<Transform>(PoolList.CFX2_EnemyDeathGhost, true).transform.position = transform.position;
        gameObject.SetActive(false);

        Monetization.Show(AdType.INTERSTITIAL);
        UI.instance.UpdateButtonState();

        // Runs on UI.instance because this object has just been deactivated.
        EaCorountine.Invoke(GODelay(), UI.instance);
    }

    private IEnumerator GODelay()
    {
        // A real-time wait, because scaled time is stopped at 0.
        yield return new WaitForSecondsRealtime(1f);
        UI.instance.GameOver(true);
    }

    /// <summary>
    /// Caches the animator, marks the player as standing and repeats the health and bullet reset
    /// that OnEnable already did.
    /// </summary>
    protected virtual void Start()
    {
        view.Cache(this);
        model.isStanding = true;
        Health = model.StartHealth;
        Bullet = model.StartBullet;
    }

    public void Update()
    {
        InputController();
    }

    /// <summary>
    /// Move Action
    /// </summary>
    /// <param name="direction"></param>
    public void Move(Vector3 direction)
    {
        //Move
        transform.position += direction * model.moveSpeed * Time.deltaTime;
        //Clamp
        transform.position = new Vector3(transform.position.x,Mathf.Clamp(transform.position.y,min,max), transform.position.z);
        //View
        view.Move(direction);
    }

    private void OnEnable()
    {
        if (model != null)
        {
            // On the first enable, _Health is 0, so this is an increase and does not flash.
            Health = model.StartHealth;
            Bullet = model.StartBullet;
        }
        // Re-enabling after a revive undoes the time stop set by Death.
        Time.timeScale = 1;
    }

    #region Revive
    public void Revive()
    {
        Audio.Play(AudioList.Btn, AudioCategory.SoundEffect);
        Monetization.ShowRewardVideo(() =>
        {
            // Once the reward video completes, every active enemy loses 100 health, which kills
            // any with 100 or less. The player then comes back and game over closes.
            FindObjectsOfType<EnemyController>().ToList()
            .ForEach(e =>
            {
                e.Health -= 100;
            });
            gameObject.SetActive(true);
            UI.instance.GameOver(false);
        });
    }

    public void ReviveWithCost()
    {
        Audio.Play(AudioList.Btn, AudioCategory.SoundEffect);
        // UpdateButtonState enforces the coin requirement by enabling this button only when coin
        // covers reviveCost.
        coin -= GameConfig.instance.game.reviveCost;
        FindObjectsOfType<EnemyController>().ToList()
        .ForEach(e =>
        {
            e.Health -= 100;
        });
        gameObject.SetActive(true);
        UI.instance.GameOver(false);
    }
    #endregion

    public void Retry()
    {
        Audio.Play(AudioList.Btn, AudioCategory.SoundEffect);
        // Pooled objects are disabled before the scene reloads.
        Pool.DisableAll();
        SceneManager.LoadScene(0);
    }

    public void StartMove()
    {
        model.isStanding = false;
        view.StartMove();
    }

    public void Stand()
    {
        model.isStanding = true;
        view.Stand();
    }

    public void GunAttack()
    {
        // Example: with attackCooldown 0.5 and a last attack at 10.0, the next attack is allowed
        // at 10.5 or later. Real time keeps counting while time scale is 0.
        if (Time.realtimeSinceStartup - model.attackCooldown >= lastAttackTime)
        {
            // The Bullet setter refreshes the bullet counter on UI.
            Bullet--;
            Audio.Play(AudioList.GunShot, AudioCategory.SoundEffect);
            lastAttackTime = Time.realtimeSinceStartup;
            view.GunAttack();
        }
    }

    public void SwordAttack()
    {
        if (Time.realtimeSinceStartup - model.attackCooldown >= lastAttackTime)
        {
            Audio.Play(AudioList.Slash, AudioCategory.SoundEffect);
            lastAttackTime = Time.realtimeSinceStartup;
            view.SwordAttack();
        }
    }

    public void InputController()
    {
        //Get Axis
        Vector2 axis = new Vector2(UltimateJoystick.GetHorizontalAxis("PlayerController"), UltimateJoystick.GetVerticalAxis("PlayerController"));
        // Zero input calls Stand once per stop; non-zero input calls StartMove once per start and
        // moves the player every frame.
        if (axis == Vector2.zero)
        {
            if (!model.isStanding) Stand();
            return;
        }
        if (model.isStanding) StartMove();
        Move(axis);
    }

    public void CompleteAttack()
    {
        view.CompleteAttack();
    }
}
