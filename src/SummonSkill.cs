/*
 * Summoning skill. Cast picks a random minion count and lets the attached SummonSkillBehaviour
 * compute the positions. It then summons each minion either at once or after an alert shown for
 * AlertDuration. Each minion is instantiated at its start position and, if it carries a
 * MinionActor, is told where to go.
 */
using DG.Tweening;
using UnityEngine;

public class SummonSkill : Skill
{
    public GameObject MinionPrefab;
    public int MinCount;
    public int MaxCount;

    [SerializeField, Header("召唤方式")]
    private SummonSkillBehaviour _skillBehaviour;

    public float MinionLiveDurtion = -1f;

	public override void Cast(Actor castor, Actor target, Vector3 castPosition)
	{
		base.Cast(castor, target, castPosition);
        Debug.Log("SummonSkill: Cast");

        // Integer Random.Range excludes its upper bound, hence the +1 to include MaxCount.
        int count = UnityEngine.Random.Range(MinCount, MaxCount + 1);
        // Falls back to a behaviour on the same object when none is assigned; positions must be
        // prepared before any summon asks for them.
        if (_skillBehaviour == null) {
            _skillBehaviour = GetComponent<SummonSkillBehaviour>();
        }
        _skillBehaviour.PreparePositions(count, target, castPosition);

        for (int i = 0; i < count; i++) {
            if (this.AlertDuration > 0f && this.AlertPrefab != null) 
            {
                summonWithAlert(i);   
            } else {
                summon(i);
            }
        }
	}

	protected void alertAtPosition(Vector3 alertPosition)
	{
		if (AlertPrefab == null)
		{return;}

		var alert = GameObject.Instantiate(AlertPrefab);
		alert.SetActive(true);
		alert.transform.position = alertPosition;
		GameObject.Destroy(alert, AlertDuration);
	}

    protected void summonWithAlert(int idx)
    {
        var alertPosition = _skillBehaviour.GetAlertPosition(idx);
        this.alertAtPosition(alertPosition);
        // The sequence delays the summon by the alert's lifetime, so the minion appears as its
        // alert is destroyed.
        var s = DOTween.Sequence();
        s.AppendInterval(this.AlertDuration);
        s.AppendCallback(
            () => {
                this.summon(idx);
            });
    }

    protected void summon(int idx)
    {
        var startPosition = _skillBehaviour.GetStartPosition(idx);
        var targetPosition = _skillBehaviour.GetTargetPosition(idx);
        this.summonAtPosition(startPosition, targetPosition);
    }


	protected void summonAtPosition(Vector3 startPosition, Vector3 targetPosition)
	{
		var obj = GameObject.Instantiate(MinionPrefab);
		obj.gameObject.SetActive(true);
		obj.transform.position = startPosition;

		var minion = obj.GetComponent<MinionActor>();
		if (minion != null)
		{
			minion.SetTargetPosition(targetPosition);
		}
    }
}
