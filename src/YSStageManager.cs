/*
 * Runs one battle stage as a chain of coroutines. CoEnterStage resets life and vaccine, builds a
 * YSCampaignStage and starts CoSummonEnemy, which deploys each zombie and hands off to
 * CoSummonWord. A word is built letter by letter through TryAnswerLetter, fed by Hint, the editor
 * keyboard or other callers. A correct word runs CoRescueWord and then the next word. An enemy
 * with no words left goes through CoRescueEnemy and the next enemy is summoned. When enemies run
 * out, CoShowResult saves the result. m_question and m_solvedAnswer are the state every input path
 * reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class YSStageManager : MonoBehaviour
{
    /// <summary>
    /// Number of lives given at stage start and again by Revive.
    /// </summary>
    private const int LifeCount = 3;
    public static YSStageManager Instance;

    /***********************
    on unity
    ***********************/
    public TextMesh m_questionText;
    public TextMesh m_answerText;
    public tk2dSpriteAnimator m_fancyBubbleSprite;
    public GameObject m_questionSprite;
    public YSWordBlockPack[] m_wordBlockPackList;
    [HideInInspector]
    public YSWordBlockPack m_currentWordBlockPack;
    public YSStageBackground m_stageBackground;
    [HideInInspector]
    public YSCharacter m_currentCharacter;
    public Animator m_zombieCrowd;
    public Object m_buttonTouchParticlePrefab;
    public ParticleSystem m_healEffect;
    public ParticleSystem m_injectionRefillEffect;

    public AudioClip m_stageStartFx;
    public AudioClip m_correntAnswerFx;
    public AudioClip m_correctLetterFx;
    public AudioClip m_wrongLetterFx;
    public AudioClip m_rescueHumanFx;
    public AudioClip m_cheerFx;
    public AudioClip m_loseFx;

    /************************
    private values
    ************************/
    private YSLife m_life;
    private YSVaccine m_vaccine;
    private YSStage m_stage;
    /// <summary>
    /// The current word's localized, trimmed text. While it is empty, IsQuetionInvalid rejects all
    /// input.
    /// </summary>
    private string m_question = string.Empty;
    /// <summary>
    /// Letters submitted so far for m_question. It is cleared by SetQuestion and after a wrong
    /// full-length answer.
    /// </summary>
    private string m_solvedAnswer = string.Empty;
    /// <summary>
    /// Keys of solved words. They are written into player data only by CoShowResult, so exiting or
    /// failing the stage drops them.
    /// </summary>
    private List<string> m_gatheredWordKeyList = new List<string>();
    /// <summary>
    /// Codes of rescued enemies, added in CoRescueEnemy. Like the word keys, they are saved only
    /// when the stage is cleared.
    /// </summary>
    private List<CharacterCodes> m_gatheredCharacterCodeList = new List<CharacterCodes>();

    /************************
    properties
    ************************/
    public YSLife Life
    {
        get
        { 
            return m_life;
        }
    }

    /************************
    mono funcs
    ************************/
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Life and vaccine are only created here; CoEnterStage gives them their starting values.
        m_life = new YSLife();
        m_vaccine = new YSVaccine();
        YSEveryPlayManager.Instance.StartRecording();
        HideAnswerText();
        m_fancyBubbleSprite.gameObject.SetActive(false);
        // The chapter index is cast directly to ChapterTypes to pick the background.
        m_stageBackground.SetBackground((ChapterTypes)YSPlayerManager.Instance.CurrentChapterIdx, YSPlayerManager.Instance.CurrentStageIdx);
        StartCoroutine(CoEnterStage());
    }

    void Update()
    {
        // Keyboard answering works only in the Windows editor. Each key A to Z passes the same
        // uppercase letter, and the else-if chain handles at most one key per frame.
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                TryAnswerByKeyBoard('A');
            }
            else if (Input.GetKeyDown(KeyCode.B))
            {
                TryAnswerByKeyBoard('B');
            }
            else if (Input.GetKeyDown(KeyCode.C))
            {
                TryAnswerByKeyBoard('C');
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                TryAnswerByKeyBoard('D');
            }
            else if (Input.GetKeyDown(KeyCode.E))
            {
                TryAnswerByKeyBoard('E');
            }
            else if (Input.GetKeyDown(KeyCode.F))
            {
                TryAnswerByKeyBoard('F');
            }
            else if (Input.GetKeyDown(KeyCode.G))
            {
                TryAnswerByKeyBoard('G');
            }
            else if (Input.GetKeyDown(KeyCode.H))
            {
                TryAnswerByKeyBoard('H');
            }
            else if (Input.GetKeyDown(KeyCode.I))
            {
                TryAnswerByKeyBoard('I');
            }
            else if (Input.GetKeyDown(KeyCode.J))
            {
                TryAnswerByKeyBoard('J');
            }
            else if (Input.GetKeyDown(KeyCode.K))
            {
                TryAnswerByKeyBoard('K');
            }
            else if (Input.GetKeyDown(KeyCode.L))
            {
                TryAnswerByKeyBoard('L');
            }
            else if (Input.GetKeyDown(KeyCode.M))
            {
                TryAnswerByKeyBoard('M');
            }
            else if (Input.GetKeyDown(KeyCode.N))
            {
                TryAnswerByKeyBoard('N');
            }
            else if (Input.GetKeyDown(KeyCode.O))
            {
                TryAnswerByKeyBoard('O');
            }
            else if (Input.GetKeyDown(KeyCode.P))
            {
                TryAnswerByKeyBoard('P');
            }
            else if (Input.GetKeyDown(KeyCode.Q))
            {
                TryAnswerByKeyBoard('Q');
            }
            else if (Input.GetKeyDown(KeyCode.R))
            {
                TryAnswerByKeyBoard('R');
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                TryAnswerByKeyBoard('S');
            }
            else if (Input.GetKeyDown(KeyCode.T))
            {
                TryAnswerByKeyBoard('T');
            }
            else if (Input.GetKeyDown(KeyCode.U))
            {
                TryAnswerByKeyBoard('U');
            }
            else if (Input.GetKeyDown(KeyCode.V))
            {
                TryAnswerByKeyBoard('V');
            }
            else if (Input.GetKeyDown(KeyCode.W))
            {
                TryAnswerByKeyBoard('W');
            }
            else if (Input.GetKeyDown(KeyCode.X))
            {
                TryAnswerByKeyBoard('X');
            }
            else if (Input.GetKeyDown(KeyCode.Y))
            {
                TryAnswerByKeyBoard('Y');
            }
            else if (Input.GetKeyDown(KeyCode.Z))
            {
                TryAnswerByKeyBoard('Z');
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            // The depth passed is the camera's absolute z. For a camera at z = -10 looking along
            // +z, this places the particle on the z = 0 plane.
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Mathf.Abs(Camera.main.transform.position.z)));
            Instantiate(m_buttonTouchParticlePrefab, pos, Quaternion.identity);
        }
    }

    /************************
    private funcs
    ************************/
    IEnumerator CoEnterStage()
    {
        // Waits one frame, so the setup below runs after the next frame's Update.
        yield return null;

        // 입장 로그
        YSGAManager.Instance.LogScreen("전투화면");

        YSBattlePanel.Instance.HideLifeIcons();
        m_life.Reset(LifeCount);
        // The life icons are placed in a parallel coroutine that is not awaited.
        StartCoroutine(YSBattlePanel.Instance.PlaceLifeIcons());

        // Starts with an empty gauge; CoSummonEnemy gives it a real maximum for each enemy.
        m_vaccine.Reset(0);
        YSBattlePanel.Instance.RefreshVaccineGauge(m_vaccine.MaxValue, m_vaccine.CurrentValue);

        // Uses the same chapter and stage indices that Start used for the background.
        m_stage = new YSCampaignStage(YSPlayerManager.Instance.CurrentChapterIdx, YSPlayerManager.Instance.CurrentStageIdx);
        m_gatheredWordKeyList.Clear();
        m_gatheredCharacterCodeList.Clear();

        yield return StartCoroutine(YSFadePanel.Instance.CoFadeIn(YSGameManager.Instance.m_sceneFadeInTime));
        // The title shows 1-based numbers: chapter index 0 and stage index 2 display as the
        // localized prefix followed by "1 - 3".
        YSStageStartPanel.Instance.Open(YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "Battle.StageStart.Stage") + " " + (YSPlayerManager.Instance.CurrentChapterIdx + 1) + " - " + (YSPlayerManager.Instance.CurrentStageIdx + 1));
        YSSoundManager.Instance.PlayFx(m_stageStartFx);

        // Gives the start panel three seconds before the first enemy appears.
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(CoSummonEnemy());
    }

    IEnumerator CoSummonEnemy()
    {
        YSEnemyInfo enemyInfo = m_stage.GetNextEnemy();
        // Null means the stage has no enemies left, so the stage is cleared.
        if(enemyInfo == null)
        {
            StartCoroutine(CoShowResult());
        }
        else
        {
            // Rare enemies are scaled by m_rareCharacterScaleRate; all others use scale 1.
            if(enemyInfo.IsRare)
            {
                YSCharacterManager.Instance.DeployCharacter(enemyInfo.CharacterCode, CharacterConditionTypes.Zombie, new Vector3(0, -1, 0), YSGameManager.Instance.m_rareCharacterScaleRate);
            }
            else
            {
                YSCharacterManager.Instance.DeployCharacter(enemyInfo.CharacterCode, CharacterConditionTypes.Zombie, new Vector3(0, -1, 0), 1.0f);
            }

            // The animation name is the lowercased condition plus "_idle", so a Zombie plays
            // "zombie_idle".
            YSCharacterManager.Instance.m_currentCharacter.PlayBodyAnimation(YSCharacterManager.Instance.m_currentCharacter.ConditionType.ToString().ToLower() + "_idle", true, null);
            // The gauge maximum is the enemy's word count, and each solved word adds one.
            m_vaccine.Reset(enemyInfo.GetWordCount());
            YSBattlePanel.Instance.RefreshVaccineGauge(m_vaccine.MaxValue, m_vaccine.CurrentValue);

            ShowFancyBubble();
            // Clears the image and answer line left by the previous enemy.
            HideQuestionImage();
            HideAnswerText();

            yield return new WaitForSeconds(0.6f);
            StartCoroutine(CoSummonWord());
        }

        yield return null;
    }

    IEnumerator CoSummonWord()
    {
        YSWordInfo wordInfo = m_stage.GetNextWord();
        // Null here means either the words ran out or a word key was missing. Either way the enemy
        // is rescued.
        if (wordInfo == null)
        {
            StartCoroutine(CoRescueEnemy());
        }
        else
        {
            SetQuestion(wordInfo);
            ShowAnswerText(m_solvedAnswer);
            ShowWordImage(wordInfo);

            string showWord = wordInfo.GetLocalizedWordString(YSPlayerManager.Instance.CurrentLanguageType);
            // Pads the letters up to m_keyCount using the first letter of random words. With
            // m_keyCount 8 and "CAT", five letters are added. A word longer than m_keyCount gets
            // no padding.
            int toPlusCnt = YSGameManager.Instance.m_keyCount - showWord.Length;
            int cnt = 0;
            while (cnt < toPlusCnt)
            {
                string randomWord = YSWordDataManager.GetRandomWordInfo().GetLocalizedWordString(YSPlayerManager.Instance.CurrentLanguageType);

                // Empty random words are skipped without counting, so the loop keeps drawing until
                // enough letters are added.
                if (!string.IsNullOrEmpty(randomWord))
                {
                    showWord += randomWord.Substring(0, 1);
                    cnt++;
                }
            }
            // Spaces in the padded string are dropped later by ShowWordBlockPack. For example,
            // "ICE CREAM" padded to 12 characters becomes 11 blocks.
            yield return StartCoroutine(Instance.ShowWordBlockPack(showWord));
        }

        yield return null;
    }

    IEnumerator CoRescueWord()
    {
        // Plays the voice of the word just solved; m_stage still points at it because GetNextWord
        // has not run yet.
        PlayWordSound(m_stage.GetCurrentWordInfo());
        yield return new WaitForSeconds(0.5f);
        YSSoundManager.Instance.PlayFx(m_correntAnswerFx);

        yield return new WaitForSeconds(1.0f);
        // Until SetQuestion clears m_solvedAnswer, IsQuetionInvalid keeps rejecting input during
        // these pauses.
        StartCoroutine(CoSummonWord());

        yield return null;
    }

    IEnumerator CoRescueEnemy()
    {
        // The code is recorded before the character's condition changes to Human.
        m_gatheredCharacterCodeList.Add(YSCharacterManager.Instance.m_currentCharacter.CharacterCode);

        HideFancyBubble();
        m_zombieCrowd.SetTrigger("Wow");
        m_healEffect.Play();
        YSSoundManager.Instance.PlayFx(m_rescueHumanFx);
        YSSoundManager.Instance.PlayFx(m_cheerFx);

        // The condition is set first because both the skin name ("<code>_human") and the
        // "human_heal" animation are built from it.
        YSCharacterManager.Instance.m_currentCharacter.ConditionType = CharacterConditionTypes.Human;
        YSCharacterManager.Instance.m_currentCharacter.SetSkin(YSCharacterManager.Instance.m_currentCharacter.CharacterCode.ToString().ToLower() + "_" + YSCharacterManager.Instance.m_currentCharacter.ConditionType.ToString().ToLower());
        YSCharacterManager.Instance.m_currentCharacter.PlayBodyAnimation(YSCharacterManager.Instance.m_currentCharacter.ConditionType.ToString().ToLower() + "_heal", false, CharacterCompleteDelegate);
        HideAnswerText();

        // After four seconds the next enemy is summoned. When none remain, this leads to
        // CoShowResult.
        yield return new WaitForSeconds(4.0f);
        StartCoroutine(CoSummonEnemy());
    }

    IEnumerator CoShowResult()
    {
        string logAction = string.Empty;

        // Maps remaining life to one of three logged labels: 1 gives the first, 2 the second, and
        // any other count, such as a full 3, the third.
        switch (m_life.RemainLife)
        {
            case 1:
                logAction = "어려움";
                break;
            case 2:
                logAction = "보통";
                break;
            default:
                logAction = "쉬움";
                break;
        }

        // GA Logging
        YSGAManager.Instance.LogScreen("스테이지클리어");
        YSGAManager.Instance.LogEvent((YSPlayerManager.Instance.CurrentChapterIdx + 1) + "-" + (YSPlayerManager.Instance.CurrentStageIdx + 1), logAction);

        // The stored result uses remaining life clamped to between 1 and MaxLife. The cast holds
        // because CoEnterStage always creates a YSCampaignStage.
        YSPlayerManager.Instance.SetCampaignStageResult(YSPlayerManager.Instance.CurrentLanguageType, ((YSCampaignStage)m_stage).ChapterIdx, ((YSCampaignStage)m_stage).StageIdx, new YSCampaignStageResult(Mathf.Clamp(m_life.RemainLife, 1, m_life.MaxLife)));

        // Gathered words and characters are added first, then saved with a single SaveData call.
        for (int i = 0; i < m_gatheredWordKeyList.Count; i++)
        {
            YSPlayerManager.Instance.AddWordKey(YSPlayerManager.Instance.CurrentLanguageType, m_gatheredWordKeyList[i]);
        }

        for (int i = 0; i < m_gatheredCharacterCodeList.Count; i++)
        {
            YSPlayerManager.Instance.AddCharacter(YSPlayerManager.Instance.CurrentLanguageType, m_gatheredCharacterCodeList[i]);
        }

        YSPlayerManager.Instance.SaveData();
        YSEveryPlayManager.Instance.StopRecording();
        YSResultPanel.Instance.Open();

        yield return null;
    }

    IEnumerator CoShowFailed()
    {
        // No completion callback is passed, so the "_die" animation does not return to idle.
        YSCharacterManager.Instance.m_currentCharacter.PlayBodyAnimation(YSCharacterManager.Instance.m_currentCharacter.ConditionType.ToString().ToLower() + "_die", false, null);
        YSSoundManager.Instance.PlayFx(m_loseFx);

        // From the failed panel, Revive can refill lives without restarting the stage.
        YSFailedPanel.Instance.Open();

        yield return null;
    }

    IEnumerator CoExitStage()
    {
        // Stops recording before leaving for the world map scene.
        YSEveryPlayManager.Instance.StopRecording();
        YSBattleSceneManager.Instance.ToWorldMapScene();

        yield return null;
    }

    void SetQuestion(YSWordInfo wordInfo)
    {
        // Trimming ensures the last character is never a space, which TryAnswerLetter relies on
        // when it fills spaces automatically.
        m_question = wordInfo.GetLocalizedWordString(YSPlayerManager.Instance.CurrentLanguageType).Trim();
        m_questionText.text = m_question;
        // Clearing the answer also lifts the block that IsQuetionInvalid sets once a word is
        // solved.
        m_solvedAnswer = string.Empty;
    }

    void ShowAnswerText(string text)
    {
        string answer = string.Empty;
        // The part of the question not yet solved. For "ICE CREAM" with "IC" solved, the remainder
        // is "E CREAM" and the display is "IC_ _____".
        string underBar = m_question.Substring(text.Length);
        answer = text;

        for (int i = 0; i < underBar.Length; i++)
        {
            if (underBar.Substring(i, 1) == " ")
            {
                // For Arabic, placeholders are put in front, so the solved text stays at the end
                // of the string.
                if (YSPlayerManager.Instance.CurrentLanguageType == LanguageTypes.AR)
                    answer = " " + answer;
                else
                    answer += " ";
            }
            else
            {
                if (YSPlayerManager.Instance.CurrentLanguageType == LanguageTypes.AR)
                    answer = "_" + answer;
                else
                    answer += "_";
            }
        }

        m_answerText.text = answer;
    }

    void HideAnswerText()
    {
        m_answerText.text = string.Empty;
    }

    IEnumerator ShowWordBlockPack(string question)
    {
        // Spaces are removed so the pack size counts only letters.
        question = question.Replace(" ", string.Empty);

        // White space 미포함 문자열 길이로 블록팩 오브젝트 찾기
        for (int i = 0; i < m_wordBlockPackList.Length; i++)
        {
            // If several packs match, the last one wins. Every pack is deactivated in this pass
            // and only the chosen one is turned back on.
            if (m_wordBlockPackList[i].m_wordBlockList.Length == question.Length)
                m_currentWordBlockPack = m_wordBlockPackList[i];

            m_wordBlockPackList[i].gameObject.SetActive(false);
        }

        m_currentWordBlockPack.gameObject.SetActive(true);

        // Waits until the pack's own Reset coroutine has finished.
        yield return StartCoroutine(m_currentWordBlockPack.Reset(question));
    }

    /************************
    public funcs
    ************************/
    public void TryAnswerLetter(char letter)
    {
        // The letter is appended without any check; only an answer of full length is compared with
        // the question.
        m_solvedAnswer += letter;
        if (m_solvedAnswer.Length >= m_question.Length)
        {
            if (m_solvedAnswer == m_question)
            {
                YSCharacterManager.Instance.m_currentCharacter.PlayBodyAnimation(CharacterConditionTypes.Zombie.ToString().ToLower() + "_correct", false, CharacterCompleteDelegate);

                // Records the key of the word m_stage currently points at.
                m_gatheredWordKeyList.Add(m_stage.GetCurrentWordInfo().m_key);
                m_vaccine.IncreaseVaccine();
                YSBattlePanel.Instance.RefreshVaccineGauge(m_vaccine.MaxValue, m_vaccine.CurrentValue);
                m_injectionRefillEffect.Play();
                // m_solvedAnswer now equals m_question, which blocks further input until the next
                // SetQuestion.
                ShowAnswerText(m_solvedAnswer);

                StartCoroutine(CoRescueWord());
            }
            else
            {
                // Logs the expected word under a "chapter-stage" category such as "1-3".
                YSGAManager.Instance.LogEvent((YSPlayerManager.Instance.CurrentChapterIdx + 1) + "-" + (YSPlayerManager.Instance.CurrentStageIdx + 1), m_question);

                YSSoundManager.Instance.PlayFx(m_wrongLetterFx);
                YSCharacterManager.Instance.m_currentCharacter.PlayBodyAnimation(CharacterConditionTypes.Zombie.ToString().ToLower() + "_incorrect", false, CharacterCompleteDelegate);
                m_life.DecreaseLife();
                YSBattlePanel.Instance.RefreshLifeIcons(m_life.RemainLife);
                // A death starts CoShowFailed, but the rest of this branch still runs.
                if (m_life.IsDead())
                {
                    StartCoroutine(CoShowFailed());
                }
                Handheld.Vibrate();
                m_currentWordBlockPack.ShakePressedButtons();
                // A wrong word restarts the answer from empty.
                m_solvedAnswer = string.Empty;
                ShowAnswerText(m_solvedAnswer);
            }

            // The blocks are reset after both a right and a wrong full answer.
            m_currentWordBlockPack.ResetBlocks(true);
        }
        else
        {
            YSSoundManager.Instance.PlayFx(m_correctLetterFx);

            // Spaces are filled in automatically. "ICE" in "ICE CREAM" becomes "ICE ". Because the
            // question is trimmed, an added space never completes the word, so the recursive call
            // lands in this branch again.
            if (YSWordDataManager.GetNextLetter(m_question, m_solvedAnswer) == " ")
            {
                TryAnswerLetter(' ');
            }

            // The recursive call has already shown the same text, so showing it again here changes
            // nothing.
            ShowAnswerText(m_solvedAnswer);
        }
    }

    public void Hint()
    {
        if (IsQuetionInvalid())
        {
            return;
        }

        // 다음 정답 글자 찾기
        string letter = YSWordDataManager.GetNextLetter(m_question, m_solvedAnswer);
        // Submits through the first lit block that carries the next letter. If no lit block
        // carries it, nothing happens.
        for (int i = 0; i < m_currentWordBlockPack.m_wordBlockList.Length; i++)
        {
            if (m_currentWordBlockPack.m_wordBlockList[i].IsOn())
            {
                if (m_currentWordBlockPack.m_wordBlockList[i].Letter.ToString() == letter)
                {
                    // The letter is submitted before its block is switched off.
                    TryAnswerLetter(m_currentWordBlockPack.m_wordBlockList[i].Letter);
                    m_currentWordBlockPack.m_wordBlockList[i].SetToggle(false);
                    break;
                }
            }
        }
    }

    public void TryAnswerByKeyBoard(char letter)
    {
        if (IsQuetionInvalid())
        {
            return;
        }

        // IsQuetionInvalid has already ruled out an empty or finished question. A wrong key
        // returns here with no life lost, unlike a wrong full answer.
        string answerLetter = m_question.Substring(m_solvedAnswer.Length, 1);
        if (letter.ToString() != answerLetter)
        {
            return;
        }

        // Uses the same block search as Hint.
        for (int i = 0; i < m_currentWordBlockPack.m_wordBlockList.Length; i++)
        {
            if (m_currentWordBlockPack.m_wordBlockList[i].IsOn())
            {
                if (m_currentWordBlockPack.m_wordBlockList[i].Letter.ToString() == answerLetter)
                {
                    TryAnswerLetter(m_currentWordBlockPack.m_wordBlockList[i].Letter);
                    m_currentWordBlockPack.m_wordBlockList[i].SetToggle(false);
                    break;
                }
            }
        }
    }

    public void ExitStage()
    {
        StartCoroutine(CoExitStage());
    }

    public void RestartStage()
    {
        // Reloading the scene runs Start and CoEnterStage again, which clears the gathered lists.
        YSBattleSceneManager.Instance.RestartScene();
    }

    public void NextStage()
    {
        // Checks for the chapter's last stage: with a stage count of 5, index 4 moves on to stage
        // 0 of the next chapter.
        if (YSPlayerManager.Instance.CurrentStageIdx >= YSCampaignStageDataManager.GetStageCount(YSPlayerManager.Instance.CurrentLanguageType, YSPlayerManager.Instance.CurrentChapterIdx) - 1)  // 마지막 스테이지라면?
        {
            if (YSPlayerManager.Instance.CurrentChapterIdx >= YSCampaignStageDataManager.GetChapterCount(YSPlayerManager.Instance.CurrentLanguageType) - 1)   // 마지막 챕터라면?
            {
                // On the last stage of the last chapter, nothing happens.
                return;
            }

            YSPlayerManager.Instance.CurrentChapterIdx += 1;
            YSPlayerManager.Instance.CurrentStageIdx = 0;
            YSBattleSceneManager.Instance.RestartScene();
        }
        else
        {
            YSPlayerManager.Instance.CurrentStageIdx += 1;
            YSBattleSceneManager.Instance.RestartScene();
        }
    }

    public void Revive()
    {
        // Refills lives to LifeCount without resetting the current word.
        m_life.Reset(LifeCount);
        YSBattlePanel.Instance.RefreshLifeIcons(m_life.RemainLife);
    }

    void CharacterCompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        try
        {
            // Unsubscribes before anything else, so one subscription triggers it only once. Any
            // exception in this handler is caught and ignored.
            state.Complete -= CharacterCompleteDelegate;
            YSCharacterManager.Instance.m_currentCharacter.PlayBodyAnimation(YSCharacterManager.Instance.m_currentCharacter.ConditionType.ToString().ToLower() + "_idle", true, null);
        }
        catch(System.Exception)
        {

        }
    }

    void ShowFancyBubble()
    {
        m_fancyBubbleSprite.gameObject.SetActive(true);
        m_fancyBubbleSprite.Play("fancy_bubble_appear");
    }

    void HideFancyBubble()
    {
        m_fancyBubbleSprite.gameObject.SetActive(false);
    }

    void ShowWordImage(YSWordInfo wordInfo)
    {
        Sprite wordImage = WordResourceManager.Instance.GetWordImage(wordInfo);

        // With no image, the previous sprite stays in place; CoSummonEnemy clears it for each new
        // enemy.
        if(wordImage != null)
        {
            m_questionSprite.GetComponent<SpriteRenderer>().sprite = wordImage;
        }
    }

    void PlayWordSound(YSWordInfo wordInfo)
    {
        AudioClip wordVoice = WordResourceManager.Instance.GetWordVoice(YSPlayerManager.Instance.CurrentLanguageType, wordInfo);

        // Plays nothing when the word has no voice for the current language.
        if (wordVoice != null)
        {
            YSSoundManager.Instance.PlayFx(wordVoice);
        }
    }

    void HideQuestionImage()
    {
        m_questionSprite.GetComponent<SpriteRenderer>().sprite = null;
    }

    /************************ 
    Event handler
    ************************/ 
    public bool IsQuetionInvalid()
    {
        // Input is invalid while there is no question, after the word is fully solved, or while
        // the block pack is not ready.
        if (string.IsNullOrEmpty(m_question))
        {
            return true;
        }

        if (m_solvedAnswer == m_question)
        { 
            return true;
        }

        if (!m_currentWordBlockPack.IsReady)
        {
            return true;
        }

        return false;
    }
}
