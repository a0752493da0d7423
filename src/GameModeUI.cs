/*
 * Shows the stage-select popup and unlocks stages from earlier scores. At bind time each
 * StageItem's button is wired to pick its StageId. On each data refresh, every stage shows its
 * best score, and odd-numbered stages below 99 are locked or unlocked from the best score of the
 * stage just before them. Picking a stage stores its id in GameApplication.Instance.SelectLevel
 * and fires UI_PLAY_GAME. HomeScene answers that event with the PLAY_GAME command, and GameScene
 * reads SelectLevel when it starts.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class GameModeUI : UIBase
{
    public Button _CloseButton;
    public StageItem[] _Stages;

    #region Binds

    protected override void BindUIComponents()
    {
        base.BindUIComponents();

        bindCloseButton(this._CloseButton, SoundEnum.UI_DEFAULT_CLICK_01);

        foreach (var item in _Stages)
        {
            // Copied into a local so each delegate keeps its own stage's id instead of reading the
            // loop item later.
            int levelId = item.StageId;
            UIUtils.BindButtonEvent(item.StageButton,
                delegate
                {
                    onSelectStage(levelId);
                },
                SoundEnum.UI_PLAY_GAME_02);
        }
    }

    #endregion

    #region Init Data

    protected override void UpdateData()
    {
        base.UpdateData();
        
        for (int i = 0; i < _Stages.Length; i++)
        {
            // StageItem is a struct, so this is a copy. Its fields point at the scene's
            // components, so changes made through it and through _Stages[i] below reach the same
            // objects.
            var stage = _Stages[i];
            stage.ScoreText.text = GameApplication.Instance.CurrentAccount.GetLevel(stage.StageId).BestScore.ToString();

            // Only odd ids under 99 are gated; even ids and ids from 99 up keep whatever button
            // and cover state the scene set. Example: stage 3 with stage 2's best score at 35
            // stays locked, because 35 < 40.
            if (stage.StageId < 99 && stage.StageId % 2 == 1)
            {
                int reqScore = 0;
                switch (stage.StageId)
                {
                    case 1:
                        reqScore = 30;
                        break;
                    case 3:
                        reqScore = 40;
                        break;
                    case 5:
                        reqScore = 50;
                        break;
                }

                // Ids other than 1, 3 and 5 leave reqScore at 0, so they unlock once the previous
                // stage's best score is at least 0.
                stage.UnlockText.text = reqScore.ToString();

                if (GameApplication.Instance.CurrentAccount.GetLevel(stage.StageId - 1).BestScore >= reqScore)
                {
                    stage.UnlockText.gameObject.SetActive(false);
                    stage.StageButton.interactable = true;
                    stage.Cover.color = Color.white;
                    stage.ScoreText.gameObject.SetActive(true);
                }
                else
                {
                    this._Stages[i].UnlockText.gameObject.SetActive(true);
                    this._Stages[i].StageButton.interactable = false;
                    // Dims the cover while the stage is locked; the unlock branch sets it back to
                    // white.
                    this._Stages[i].Cover.color = new Color(58.0f / 255f, 58.0f / 255f, 58.0f / 255f, 1f);
                    this._Stages[i].ScoreText.gameObject.SetActive(false);

                }
            }
        }
    }

    private void onSelectStage(int stageId)
    {
        Debug.LogFormat("Select Level: {0}", stageId);
        // Must be set before UI_PLAY_GAME fires, since the game scene reads SelectLevel when it
        // starts.
        GameApplication.Instance.SelectLevel = stageId;

        ZALVINORControlCenter.Instance.FireEvent(ZALVINOREventNames.UI_PLAY_GAME, stageId);
    }

    #endregion

    [Serializable]
    public struct StageItem
    {
        public int StageId;
        public Button StageButton;
        public Text ScoreText;
        public Image Cover;
        public Text UnlockText;
    }
}
