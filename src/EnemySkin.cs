/*
 * At Start, dresses an enemy in one skin picked at random from the game config, giving every
 * renderer in each limb list the same sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkin : MonoBehaviour
{
    [System.Serializable]
    public class Skin
    {
        public Sprite head;
        public Sprite body;
        public Sprite upperArm;
        public Sprite arm;
        public Sprite upperLeg;
        public Sprite leg;
    }

    public SpriteRenderer head;
    public SpriteRenderer body;
    public List<SpriteRenderer> upperArm;
    public List<SpriteRenderer> arm;
    public List<SpriteRenderer> upperLeg;
    public List<SpriteRenderer> leg;

    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes its upper bound, so every index of the list can come up;
        // the list must hold at least one skin.
        var skin = GameConfig.instance.game.skins[Random.Range(0, GameConfig.instance.game.skins.Count)];
        head.sprite = skin.head;
        body.sprite = skin.body;
        upperArm.ForEach(ua => ua.sprite = skin.upperArm);
        arm.ForEach(a => a.sprite = skin.arm);
        upperLeg.ForEach(ul => ul.sprite = skin.upperLeg);
        leg.ForEach(l => l.sprite = skin.leg);
    }
}
