/*
 * Treasure chest that, once its dead animation finishes, plays a burst of rising coin effects and
 * then showers physics-driven bonus gold actors before destroying itself. Both bursts are
 * scheduled with Invoke by method name, so renaming playSpawnEffect or spawnBonusGold silently
 * stops them.
 */
using DG.Tweening;
using GA.Framework;
using UnityEngine;

public class BonusTreasureActor : BasePickupActor
{

    public const string EVENT_BORN = "Event.BonusTreasure.Born";
    public const string EVENT_DEAD = "Event.BonusTreasure.Dead";

    public int _EffectUnitCount = 10;

    public int _BonusCount = 10;

    public Transform _SpawnPosition;
    public GameObject _BonusGoldBornEffect;

    public float _spawnInterval = 0.1f;

    int _effectiveBonusCount;

    #region implemented abstract members of Actor

    public override string DeadEvent
    {
        get
        {
            return BonusTreasureActor.EVENT_DEAD;
        }
    }

    public override string BornEvent
    {
        get
        {
            return BonusTreasureActor.EVENT_BORN;
        }
    }

    #endregion

    public override void OnEnterBornState()
    {
        base.OnEnterBornState();

        AudioController.Instance.PlaySound(SoundEnum.GAMEPLAY_TREASURE_BORN_16);
    }

    public override void OnEnterDeadState()
    {
        base.OnEnterDeadState();

        if (_bodyAnimator != null && this._isKilledByHero)
        {
            transform.DOMoveY(transform.position.y + 0.1f, 0.1f);
        }
    }

	

    protected override void onEnterAnimationDeadDoneState()
    {
        GameCounter.CurrentGame.RewardedAdsPlayed = true;
        for (int i = 0; i < this._EffectUnitCount; ++i)
        {
            this.Invoke("playSpawnEffect", i * _spawnInterval);
        }
        // Integer Random.Range excludes its upper bound, so the count is _BonusCount plus 0 to 4,
        // e.g. 10 to 14 with the default.
        _effectiveBonusCount = _BonusCount + UnityEngine.Random.Range(0, 5);
        for (int i = 0; i < _effectiveBonusCount; ++i){
            // Gold starts one second in, after the effect burst: with the defaults, effects fire
            // from 0 to 0.9 s and gold from 1.0 s onward in 0.1 s steps.
            this.Invoke("spawnBonusGold", i * _spawnInterval+1f);
        }
        // Destroying the object cancels its pending Invoke calls, so this delay must outlast the
        // last spawn; for 12 coins the last one fires at 2.1 s and the object goes at 3.2 s.
        Destroy(this.gameObject, _spawnInterval * _effectiveBonusCount + 2f);
    }

	

    void playSpawnEffect()
    {
        AudioController.Instance.PlaySound(SoundEnum.GAMEPLAY_PICKUP_COIN_06);
        var effect = Instantiate(_BonusGoldBornEffect);
		// Parented to the spawn point's parent so that the local offsets below and the one-unit
		// local rise follow that parent.
		effect.transform.parent = _SpawnPosition.parent;
		var position = _SpawnPosition.localPosition;
		position.y += Random.Range(0f, 0.1f);
		position.x += Random.Range(-0.1f, 0.1f);
        effect.transform.localPosition = position;
		var targetYPosition = position.y + 1f;

		var seq = DOTween.Sequence();
        seq.Append(effect.transform.DOLocalMoveY(targetYPosition, 1f));
		seq.OnComplete(() =>
		{
			Destroy(effect);
		});
    }

    void spawnBonusGold()
    {
        Vector3 position = _SpawnPosition.position;
        var bonusGold = ActorFactory.Instance.CreateActor(ActorType.PICKUP_BONUS_GOLD);
        // Each coin appears 1.5 to 2.5 units above the spawn point and gets a random sideways push
        // in either direction, so the coins scatter.
        position.y += 1.5f + Random.Range(0f, 1f);
        bonusGold.transform.position = position;
        bonusGold.gameObject.SetActive(true);
        bonusGold.GetComponent<Rigidbody2D>().AddRelativeForce(Vector2.left * Random.Range(-1f, 1f) * 1f);
    }
}
