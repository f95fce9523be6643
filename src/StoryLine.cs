/*
 * Tracks a player's place in an ordered array of story parts as a part index plus a fraction of
 * that part, saved per user as one float under "story_" plus the tag. During a run, progress calls
 * add units of the current part's type to an in-memory amount and start the gameplay reaction of a
 * trigger that falls in range. GameDone then turns a session's totals into fractional progress and
 * moves to the next part when the fraction reaches 1. Query methods scan triggers backward or
 * forward from the current place to find which environment, gameplay type, companion and dialog
 * apply. Past the last part an endless part with no triggers stands in.
 */
using UnityEngine;
using System;

public class StoryLine : MonoBehaviour {
	public Environments startingEnvironment;
	public GameplayTypes startingGameplay;
	public GameObject startingCompanion;
	public GameObject startingDialog;
	public MovieScenes startingMovie;
	public StoryPart[] story;
	/// <summary>
	/// Part of the preference key that holds this storyline's progress, so different tags keep
	/// separate progress for each user.
	/// </summary>
	public string tag;

	public Environments FreePlayEnvironment { get; set; }
	/// <summary>
	/// True once the index runs past the last part; CurrentStoryPart then returns the endless part.
	/// </summary>
	public bool IsEnded{ get{ 
			return NodeIndex >= story.Length;
		}
	}		
	/// <summary>
	/// Packs index and fraction into one float, so index 3 at 0.25 saves 3.25. This works only
	/// while the fraction stays below 1, because the integer part is read back as the index.
	/// </summary>
	public void Save(){
		PlayerData.SetFloat ("story_" + tag, NodeIndex + NodeProgress); 
	}
    EndlessStoryPart endlessStoryPart = new EndlessStoryPart();
    
	/// <summary>
	/// Sets the fields, not the properties, so loading does not call Save again; 3.25 splits into
	/// index 3 and fraction 0.25.
	/// </summary>
	public void Load(){
		float pref = PlayerData.GetFloat ("story_" + tag, 0);
		nodeIndex = (int)pref;
		nodeProgress = pref - NodeIndex;
	}

	/// <summary>
	/// Builds the key from the user stored under "LastUser" and from the game controller's current
	/// story tag, not through PlayerData. It then reloads through PlayerData's own key, so the new
	/// value is read back only when both keys name the same user and tag.
	/// </summary>
	public void SetAndSave(int nodeIndex, float progress){
		string prefName = MathHelper.ConvertUnicodeNameToAsciiName (PlayerPrefs.GetString ("LastUser")) + "-" + "story_" + GameController.Instance.currentStory.tag;
		PlayerPrefs.SetFloat (prefName, nodeIndex + progress);
		Load ();
	}

	/// <summary>
	/// Loads at once if a user is already present, and again each time a user loads later.
	/// </summary>
	void Start(){
        if (User.CurrentUser != null)
        {
            User_OnLoad(User.CurrentUser.Name);
        }
        User.OnLoad += User_OnLoad;
	}

    private void User_OnLoad(string username)
    {
        Load();
    }

	public StoryPart CurrentStoryPart{
		get{
			if (NodeIndex >= story.Length) {
				return endlessStoryPart;
			} else {
				return story[NodeIndex];
			}
		}
	}

	StoryTrigger currentTrigger;
	public StoryTrigger CurrentTrigger{
		get{
			return currentTrigger;
		}
	}

	int nodeIndex;
	/// <summary>
	/// Moving forward clears the fraction before saving, so an advance stores a whole number;
	/// moving back or setting the same index keeps the fraction.
	/// </summary>
	public int NodeIndex { 
		get{ 
			return nodeIndex; 
		}
		set{ 
			if (value > nodeIndex) {
				nodeProgress = 0;
			}
			nodeIndex = value; 
			Save ();
		}
	}

	float nodeProgress;
	public float NodeProgress {
		get{ 
			return nodeProgress; 
		} 
		set { 
			nodeProgress = value;
			Save ();
		} 
	}

	/// <summary>
	/// Units of the current part's type gathered in this run since NewGameStarted. It feeds trigger
	/// checks and the to-go text but is not saved; parts advance only through GameDone.
	/// </summary>
	float amount;
	/// <summary>
	/// Example: a 2000-unit part at 0.5 with 300 units gathered this run leaves 2000 - 1000 - 300 =
	/// 700 to go. The template is picked by the part type's enum value.
	/// </summary>
	public string GetToGoText(){
		if (CurrentStoryPart.MustShowToGoText) {
			int amountToGo = CurrentStoryPart.GetToGoAmountAdding (Mathf.RoundToInt(amount), NodeProgress);
			return string.Format(Formats.Instance.storyToGoTemplates[(int)CurrentStoryPart.type], GetToGoAmountFormatted(CurrentStoryPart.type, amountToGo));
		} else {
			return string.Empty;
		}	
	}

	/// <summary>
	/// Distance: 2345 shows one decimal with the dot replaced by '/', as 2/3; 750 shows as about
	/// 700; 80 shows as is. Time: 3725 gives 1 hour and 2 minutes, each label placed before its
	/// number and minutes first; 60 or less shows seconds.
	/// </summary>
	string GetToGoAmountFormatted(StoryPartType type, int amount){
		switch (type) {
            case StoryPartType.Distance:
                if (amount > 1000) return Formats.Instance.kilometerString + " " + (amount / 1000f).ToString("0.0").Replace('.', '/');
                else if (amount > 100) return Formats.Instance.meterString + " " + (amount / 100) * 100 + " " + Formats.Instance.aboutString;
                else return Formats.Instance.meterString + " " + amount;

            case StoryPartType.PlayForTime:
                if (amount >= 3600) {
				int hours = amount / 3600;
				int minutes = amount % 3600 / 60;
				return string.Format("{3} {2} {4} {1} {0}", hours, Formats.Instance.hour, minutes, Formats.Instance.minute, Formats.Instance.and );
			} else if (amount > 60) {
				// Between 61 and 3599 seconds only whole minutes are shown; the seconds are
				// dropped.
				int minutes = amount % 3600 / 60;
				return string.Format("{1} {0}", minutes, Formats.Instance.minute);
			} else {
				return string.Format("{1} {0}", amount, Formats.Instance.second);
			}

            case StoryPartType.HaveItem:
                return string.Empty;

            default:
                return amount.ToString();
		}
	}

	/// <summary>
	/// Clears only the in-run amount; saved progress is untouched.
	/// </summary>
	public void NewGameStarted(){
		amount = 0;
	}

	/// <summary>
	/// Each of these passes in one kind of quantity, and _ProgressHappened counts it only when it
	/// matches the current part's type.
	/// </summary>
	public void DisanceCovered(float distance){
		_ProgressHappened (distance, 0, 0, 0);
	}

	public void QuestDone(int quests = 1){
		_ProgressHappened (0, quests, 0, 0);
	}

	public void TimePassed(float time){
		_ProgressHappened (0, 0, time, 0);
	}

	public void RoundEnded(){
		_ProgressHappened (0, 0, 0, 1);
	}

	public void BoughtItem(){
	}

	/// <summary>
	/// Handles progress during a run. A HaveItem part counts its whole amount only when every
	/// required item is owned and, where the matching haveToUseItems entry is true, also selected
	/// in its category. haveToUseItems must therefore be at least as long as requiredItems.
	/// </summary>
	void _ProgressHappened(float distance, int quests, float time, int rounds){
		float addition = 0;
		switch (CurrentStoryPart.type) {
		case StoryPartType.Distance:
			addition = distance;
			break;
		case StoryPartType.DoQuests:
			addition = quests;
			break;
		case StoryPartType.PlayForTime:
			addition = time;
			break;
		case StoryPartType.Rounds:
			addition = rounds;
			break;
		case StoryPartType.HaveItem:
			bool add = true;
			for (int i = 0; i < CurrentStoryPart.requiredItems.Length; i++) {
				if (!User.CurrentUser.HasItem(CurrentStoryPart.requiredItems[i])){
					add = false;
					break;
				}
				if (CurrentStoryPart.haveToUseItems[i] && User.CurrentUser.GetSelectedItem(CurrentStoryPart.requiredItems[i].category) != CurrentStoryPart.requiredItems[i].itemIndex){
					add = false;
					break;
				}
			}
			if (add) {
				addition = CurrentStoryPart.amount;
			}
			break;
		default:
			Debug.Log("didnt do anything for " + CurrentStoryPart.type);
			break;
		}

		// The whole run's amount, not just this addition, is checked against the saved fraction,
		// so the trigger window grows from where the run began and a trigger passed earlier in the
		// run can be returned again.
		if (addition > 0) {
			amount += addition;
			currentTrigger = CurrentStoryPart.HasAnyTrigger(NodeProgress, amount);
            
			if (currentTrigger != null){
				switch (currentTrigger.type) {
					case StoryTriggerType.StopTheHero:
						Gameplay.Instance.StopTheHero();
                        break;
					case StoryTriggerType.StopTheCameraAndLetHeroExit:
						Gameplay.Instance.StopTheCameraAndLetHeroExit();
						break;
					// WaitUntilCrash is only kept in currentTrigger; no call is made here.
					case StoryTriggerType.WaitUntilCrash:
                        break;
					
					default:
						Debug.Log( "The trigger of type " + currentTrigger.type + " is up and you didn't do anything about it");
						break;
				}
			}
            
		}
	}



	/// <summary>
	/// Applies a finished session's totals, not the in-run amount, as a fraction of the current
	/// part. Rounds adds one per session whatever the session holds, and HaveItem repeats the
	/// ownership check of _ProgressHappened.
	/// </summary>
	public void GameDone(GameSession session){
		float addition = 0;
		switch (CurrentStoryPart.type) {
		case StoryPartType.Distance:
			addition = session.Distance;
			break;
		case StoryPartType.DoQuests:
			addition = session.Quests;
			break;
		case StoryPartType.PlayForTime:
			addition = session.Time;
			break;
		case StoryPartType.Rounds:
			addition = 1;
			break;
		case StoryPartType.HaveItem:
			bool add = true;
			for (int i = 0; i < CurrentStoryPart.requiredItems.Length; i++) {
				if (!User.CurrentUser.HasItem(CurrentStoryPart.requiredItems[i])){
					add = false;
					break;
				}
				if (CurrentStoryPart.haveToUseItems[i] && User.CurrentUser.GetSelectedItem(CurrentStoryPart.requiredItems[i].category) != CurrentStoryPart.requiredItems[i].itemIndex){
					add = false;
					break;
				}
			}
			if (add) {
				addition = CurrentStoryPart.amount;
			}
			break;
		default:
			Debug.Log("didnt do anything for " + CurrentStoryPart.type);
			break;
		}
        
        // Companion distance grows only while GetCurrentCompanion has set a companion name; it is
        // the measure used for companions outside Distance parts.
        if (!String.IsNullOrEmpty(companionName))
        {
            companionDistance += session.Distance;
        }

		// Example: a 500-meter part at 0.6 with 300 meters this session reaches 1.2, so the index
		// advances and its setter resets the fraction to 0. The extra 0.2 is not carried into the
		// next part.
		if (addition > 0){
			NodeProgress += addition / CurrentStoryPart.amount;
			if (nodeProgress >= 1){
				NodeIndex ++;
				currentTrigger = null;
			}
		}
	}

    /// <summary>
    /// Name of the companion last returned; a change of name resets companionDistance. Neither
    /// value is saved.
    /// </summary>
    string companionName;
    float companionDistance;
    /// <summary>
    /// Returns the companion prefab for the current place, or null, with totalMeters and
    /// remainingMeters for its range (-1 when there is none). The most recent AddCompanion action
    /// decides; with none, the starting companion is used with a range measured from the story
    /// start.
    /// </summary>
    public GameObject GetCurrentCompanion(out int totalMeters, out int remainingMeters)
    {
        remainingMeters = -1;
        int partIndex, triggerIndex;
        StoryTrigger trigger;
        StoryTriggerAction action = _GetMostRecentActionOfType(StoryTriggerActionType.AddCompanion, NodeIndex, NodeProgress, out trigger, out partIndex, out triggerIndex);
        if (action == null){
            if (startingCompanion != null){
                companionName = startingCompanion.name;
                FindTakeOffPlaceFor(NodeIndex, NodeProgress, -1, -1, out totalMeters, out remainingMeters);
                return startingCompanion;
            } else {
                companionName = string.Empty;
				totalMeters = -1;
                return null;
            }
        
        } 
        else 
        {
			// In a Distance part, a positive meters value limits the companion to that many meters
			// from where it joined. Zero or less keeps it until the next AddCompanion action.
			float myPos = 0;
            if (CurrentStoryPart.type == StoryPartType.Distance){
				if (action.meters <= 0){
                    remainingMeters = -1;
					if (action.prefab == null){
						companionName = string.Empty;
						totalMeters = -1;
						return null;
					} else {
                        FindTakeOffPlaceFor(NodeIndex, NodeProgress, partIndex, triggerIndex, out totalMeters, out remainingMeters);
                        companionName = action.prefab.name;
						return action.prefab;
					}
					
                }
                else {
					// For a WaitUntilCrash trigger the companion joins at the fraction
					// CompanionAdded saved, not at the trigger's percent.
					float takeOnPercent = trigger.percent;
					if (trigger.type == StoryTriggerType.WaitUntilCrash){
						takeOnPercent = PlayerData.GetFloat(action.prefab.name + "_takeonpercent", 0);
					}
					// Same part: 1000 meters, joined at 0.4, now at 0.7 gives 300 meters. Across
					// parts: 0.25 of an 800-meter part is 200, a whole 600-meter part between adds
					// 600, and the joining 1000-meter part adds 1000 * (1 - 0.4) = 600, so 1400.
					// Any non-Distance part in between drops the companion.
					if (NodeIndex == partIndex){
						myPos = NodeProgress - takeOnPercent;
						myPos *= CurrentStoryPart.amount;
					} else {
						myPos = NodeProgress;
						myPos *= CurrentStoryPart.amount;
						for (int i = NodeIndex - 1; i >= partIndex; i--){
							if (story[i].type != StoryPartType.Distance){
								companionName = string.Empty;
								totalMeters = -1;
								return null;
							}
							if (i == partIndex){
								myPos += story[i].amount * (1 - takeOnPercent);
							} else {
								myPos += story[i].amount;
							}
						}
					}

					// With meters 500 and position 300, 200 meters remain.
					if (myPos < action.meters){
						remainingMeters = action.meters - (int)myPos;
                        companionName = action.prefab.name;
						totalMeters = action.meters;
						return action.prefab;
					} else {
						totalMeters = -1;
						companionName = string.Empty;
						return null;
					}
                }
            }
            else
            {
				// Outside Distance parts the range is counted by companionDistance, which GameDone
				// grows by each session's distance.
				if (action.prefab == null){
					companionName = string.Empty;
					totalMeters = -1;
					return null;
				}
                if (action.prefab.name != companionName) { 
                    companionDistance = 0;
                    companionName = action.prefab.name; 
                }
                if (companionDistance < action.meters)
                {
                    remainingMeters = action.meters - (int)companionDistance;
					totalMeters = action.meters;
                    return action.prefab;
                }
				totalMeters = -1;
                return null;
            }
        }
    }

    /// <summary>
    /// Saves the current fraction under the companion's name; GetCurrentCompanion and
    /// FindTakeOffPlaceFor read it back for WaitUntilCrash triggers.
    /// </summary>
    public void CompanionAdded(string companionName){
		PlayerData.SetFloat(companionName + "_takeonpercent", NodeProgress);
    }

    /// <summary>
    /// Counts Distance parts only. It runs from the joining fraction a (0 when the index is -1) to
    /// the next AddCompanion trigger's percent b, or to the story end. t sums the whole stretch and
    /// r the part still ahead; each is rounded and has 5 added. Example: joining at 0.4 of a
    /// 1000-meter part, then a 600-meter part, then a next trigger at 0.5 of an 800-meter part
    /// gives t = 600 + 600 + 400 = 1600, so 1605. Standing at 0.5 of the middle part gives r = 300
    /// + 400 = 700, so 705.
    /// </summary>
    private void FindTakeOffPlaceFor(int currentNodeIndex, float currentNodeProgress, int companionNodeIndex, int companionTriggerIndex, out int totalMeters, out int remainingMeters)
    {
        float a;
        if (companionNodeIndex == -1){
            a = 0;
        } else {
            a = story[companionNodeIndex].triggers[companionTriggerIndex].percent;
Debug.Log("1-companion take on percent=" + a);
            // For a WaitUntilCrash trigger whose first AddCompanion action has positive meters,
            // the fraction saved under the current companionName replaces the trigger's percent.
            if (story[companionNodeIndex].triggers[companionTriggerIndex].type == StoryTriggerType.WaitUntilCrash){
                for (int i = 0; i < story[companionNodeIndex].triggers[companionTriggerIndex].actions.Length; i++){
                    if (story[companionNodeIndex].triggers[companionTriggerIndex].actions[i].type == StoryTriggerActionType.AddCompanion){
						if (story[companionNodeIndex].triggers[companionTriggerIndex].actions[i].meters > 0) {
							a = PlayerData.GetFloat(companionName + "_takeonpercent", 0);
						}                        
						break;
                    }
                }
            }
        }

Debug.Log("2-companion take on percent=" + a);
        float r = 0;
        float t = 0;
        int nextActionPartIndex, nextActionTriggerIndex;
		StoryTriggerAction nextComanionAction = _GetNextActionOfType(StoryTriggerActionType.AddCompanion, currentNodeIndex, currentNodeProgress, out nextActionPartIndex, out nextActionTriggerIndex);
        float b;
        // With no later companion the stretch runs to the end; the index past the last part fails
        // the bounds check in the loop, so every part up to the last counts in full.
        if (nextComanionAction == null) { 
            nextActionPartIndex = story.Length;
            b = 1;
        } else {
            b = story[nextActionPartIndex].triggers[nextActionTriggerIndex].percent;
        }


        for (int i = Mathf.Max(0, companionNodeIndex); i <= nextActionPartIndex; i++)
        {
            if (i < story.Length && story[i].type == StoryPartType.Distance)
            {
                if ((i == companionNodeIndex) && (i == nextActionPartIndex)){
                    t += (b - a) * story[i].amount;
                } else if (i == companionNodeIndex){
                    t += (1-a) * story[i].amount;
                } else if (i == nextActionPartIndex){
                    t += b * story[i].amount;
                } else {
                    t += story[i].amount;
                }
                // Parts before the stored index count toward t only.
                if (i >= nodeIndex){
                    if ((i == currentNodeIndex) && (i == nextActionPartIndex)){
                        r += (b - currentNodeProgress) * story[i].amount;
                    } else if (i == currentNodeIndex){
                        r += (1-currentNodeProgress) * story[i].amount;
                    } else if (i == nextActionPartIndex){
                        r += b * story[i].amount;
                    } else {
                        r += story[i].amount;
                    }
                }
            }
        }
        remainingMeters = Mathf.RoundToInt((r)) + 5;
        totalMeters = Mathf.RoundToInt (t) + 5;
    }

	/// <summary>
	/// A dialog from a trigger counts only while the player is still in that trigger's part;
	/// otherwise the starting dialog is offered. Either one is dropped once the user has heard it.
	/// </summary>
	public GameObject GetCurrentStartDialog(){
		int partIndex, triggerIndex;
		StoryTrigger trigger;
		StoryTriggerAction action = _GetMostRecentActionOfType(StoryTriggerActionType.StartDialogue, NodeIndex, NodeProgress, out trigger, out partIndex, out triggerIndex);
		GameObject g;
		if (action == null || partIndex != NodeIndex) {
			g = startingDialog;
		} else {
			g = action.prefab;
		}
		if (g == null || User.CurrentUser.AlreadyHeardDialogue(g.name)){
			return null; 
		} else {
			return g;
		}
	}

	/// <summary>
	/// After the end the free-play environment is returned. The out overload alone would return the
	/// starting environment there, because the backward search finds nothing past the last part.
	/// </summary>
	public Environments GetCurrentEnvironment(){
		if (IsEnded) {
            return FreePlayEnvironment;
		} 
		float distance = 0;
		return GetCurrentEnvironment (out distance);
	}

	/// <summary>
	/// distance is always 0.
	/// </summary>
	public Environments GetCurrentEnvironment (out float distance)
	{
		StoryTriggerAction action = _GetMostRecentActionOfType(StoryTriggerActionType.EnvironmentChange, NodeIndex, NodeProgress);
	    distance = 0;
		if (action == null) {
			return startingEnvironment;
		} else {
			return action.environment;
		}
	}

    public GameplayTypes GetCurrentGameplayType()
    {
		StoryTriggerAction action = _GetMostRecentActionOfType(StoryTriggerActionType.GameplayChange, NodeIndex, NodeProgress);
        if (action == null)
        {
            return startingGameplay;
        }
        else {
            return action.gameplay;
        }
    }

	/// <summary>
	/// Falls back to the current environment when no change lies ahead.
	/// </summary>
	public Environments GetNextEnvironment(){
		StoryTriggerAction action = _GetNextActionOfType(StoryTriggerActionType.EnvironmentChange, NodeIndex, NodeProgress);
		if (action == null) {
			return GetCurrentEnvironment();
		} else {
			return action.environment;
		}
	}

	/// <summary>
	/// Reports only a change inside the current part: 1000 meters, now at 0.3, trigger at 0.8 gives
	/// 500. A null action also fails the first check, because its part index is -1.
	/// </summary>
	public bool GetNextEnvironmentInfo(out string cityName, out float distance){
		int nextActionPartIndex;
		int nextActionTriggerIndex;
		StoryTriggerAction nextAction = _GetNextActionOfType(StoryTriggerActionType.EnvironmentChange, NodeIndex, NodeProgress, out nextActionPartIndex, out nextActionTriggerIndex);
		if (nextActionPartIndex != NodeIndex){
			cityName = string.Empty;
			distance = 0;
			return false;
		}
		if (nextAction == null) {
			cityName = string.Empty;
			distance = 0;
			return false;
		} else {
			float currentPosition = story[NodeIndex].amount * NodeProgress;
			float nextPostion = story[NodeIndex].amount * story[NodeIndex].triggers[nextActionTriggerIndex].percent;
			distance = nextPostion - currentPosition;
			cityName = nextAction.destinationName;
			return true;
		}

	}

	/// <summary>
	/// myPosition is the distance since the last change, or from the story start, and totalDistance
	/// adds the distance to the next change. Parts of every type are summed, and both values are 0
	/// when no change lies ahead. Example: a change at 0.5 of a 1000-unit part 0, the player at
	/// 0.25 of an 800-unit part 1, and the next change at 0.5 of a 600-unit part 2 give myPosition
	/// = 200 - 500 + 1000 = 700. The rest is 300 - 200 + 800 = 900, so totalDistance is 1600.
	/// </summary>
	public void GetCurrentAndNextEnvironments(out Environments currentEnvironment, out Environments nextEnvironment, out float totalDistance, out float myPosition){
		int partIndex, nextActionPartIndex;
		int triggerIndex, nextActionTriggerIndex;
		StoryTrigger trigger;
		StoryTriggerAction currentAction = _GetMostRecentActionOfType(StoryTriggerActionType.EnvironmentChange, NodeIndex, NodeProgress, out trigger, out partIndex, out triggerIndex);
		StoryTriggerAction nextAction = _GetNextActionOfType(StoryTriggerActionType.EnvironmentChange, NodeIndex, NodeProgress, out nextActionPartIndex, out nextActionTriggerIndex);

		float realPositionOfCurrentActionStep = 0;
		float realPositionOfNextActionStep = 0;

		if (currentAction == null) {
			currentEnvironment = startingEnvironment;
			realPositionOfCurrentActionStep += CurrentStoryPart.amount * NodeProgress;
			for (int i = NodeIndex - 1; i >= 0; i--) {
				realPositionOfCurrentActionStep += story[i].amount ;
			}  
		} else {
			currentEnvironment = currentAction.environment;
			realPositionOfCurrentActionStep += story[NodeIndex].amount * NodeProgress - story[partIndex].amount * trigger.percent;
			for (int i = NodeIndex - 1; i >= partIndex; i--) {
				realPositionOfCurrentActionStep += story[i].amount;
			}
		}
		if (nextAction == null) {
			totalDistance = myPosition = 0;
			nextEnvironment = currentEnvironment;
		} else {
			nextEnvironment = nextAction.environment;
			// The distance from the player to the next change: up to its percent of its part, less
			// the progress in the current part, plus the whole parts from this one up to its part.
			realPositionOfNextActionStep += story[nextActionPartIndex].amount * story[nextActionPartIndex].triggers[nextActionTriggerIndex].percent - story[NodeIndex].amount * NodeProgress;
			for (int i = NodeIndex; i < nextActionPartIndex; i++) {
				realPositionOfNextActionStep += story[i].amount;
			}
			totalDistance = realPositionOfCurrentActionStep + realPositionOfNextActionStep;
			myPosition = realPositionOfCurrentActionStep;
		}
	
	}

	/// <summary>
	/// True if any of the trigger's actions has the type; this is the same test as
	/// StoryTrigger.HasActionsOfType.
	/// </summary>
	public bool HasActionOfType(StoryTriggerActionType type, StoryTrigger trigger){
		for (int i = 0; i < trigger.actions.Length; i++) {
			if (trigger.actions[i].type == type) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// These shorter overloads wrap the full search and drop the indices; the next one rebuilds the
	/// trigger from them.
	/// </summary>
	StoryTriggerAction _GetMostRecentActionOfType(StoryTriggerActionType type, int nodeIndex, float progress){
		StoryTrigger trigger = null;
		return _GetMostRecentActionOfType (type, nodeIndex, progress, out trigger);
	}

	StoryTriggerAction _GetMostRecentActionOfType(StoryTriggerActionType type, int nodeIndex, float progress, out StoryTrigger trigger){
		int partIndex;
		int triggerIndex;
		StoryTrigger foundTrigger;
		StoryTriggerAction action = _GetMostRecentActionOfType (type, nodeIndex, progress, out foundTrigger, out partIndex, out triggerIndex);
		if (partIndex == -1) {
			trigger = null;
		} else {
			trigger = story [partIndex].triggers [triggerIndex];
		}
		return action;
	}

	/// <summary>
	/// Walks from the current part back to the first. In the current part only triggers at or below
	/// the progress count, so a trigger exactly at the progress has been reached; in earlier parts
	/// every trigger up to 1 counts. Each trigger array is scanned from its end, so the result is
	/// the most recent only when triggers are listed by rising percent. Within a trigger the first
	/// action of the type wins.
	/// </summary>
	StoryTriggerAction _GetMostRecentActionOfType(StoryTriggerActionType type, int nodeIndex, float progress, out StoryTrigger trigger, out int partIndex, out int triggerIndex){
		if (nodeIndex >= story.Length) {
			partIndex = -1;
			triggerIndex = -1;
			trigger = null;
			return null;
		}
		for (int i = nodeIndex; i >= 0; i--){
			float p = (i == nodeIndex) ? progress : 1f;
			for (int j = story[i].triggers.Length - 1; j >= 0; j--){
				if (story[i].triggers[j].percent <= p){
					for (int k = 0; k < story[i].triggers[j].actions.Length; k++){
						if (story[i].triggers[j].actions[k].type == type){
							trigger = story[i].triggers[j];
							partIndex = i;
							triggerIndex = j;
							return story[i].triggers[j].actions[k];
						}
					}
				}
			}
		}
		trigger = null;
		partIndex = -1;
		triggerIndex = -1;
		return null;
	}

	StoryTriggerAction _GetNextActionOfType(StoryTriggerActionType type, int nodeIndex, float progress){
		StoryTrigger trigger = null;
		return _GetNextActionOfType (type, nodeIndex, progress, out trigger);
	}
	StoryTriggerAction _GetNextActionOfType(StoryTriggerActionType type, int nodeIndex, float progress, out StoryTrigger trigger){
		int partIndex;
		int triggerIndex;
		StoryTriggerAction action = _GetNextActionOfType (type, nodeIndex, progress, out partIndex, out triggerIndex);
		if (partIndex == -1) {
			trigger = null;
		} else {
			trigger = story [partIndex].triggers [triggerIndex];
		}
		return action;
	}

	/// <summary>
	/// Searches forward for the first trigger strictly beyond the current progress. Later parts use
	/// p = -1, so every trigger there counts.
	/// </summary>
	StoryTriggerAction _GetNextActionOfType(StoryTriggerActionType type, int nodeIndex, float progress, out int partIndex, out int triggerIndex){
		if (nodeIndex >= story.Length) {
			partIndex = -1;
			triggerIndex = -1;
			return null;
		}
		for (int i = nodeIndex; i < story.Length; i++){
			float p = (i == nodeIndex) ? progress : -1f;
			for (int j = 0; j < story[i].triggers.Length; j++){
				// Strictly greater, so a trigger exactly at the progress belongs to the backward
				// search, not this one; triggers are taken in array order.
				if (story[i].triggers[j].percent > p){
					for (int k = 0; k < story[i].triggers[j].actions.Length; k++){
						if (story[i].triggers[j].actions[k].type == type){
							partIndex = i;
							triggerIndex = j;
							return story[i].triggers[j].actions[k];
						}
					}
				}
			}
		}
		partIndex = -1;
		triggerIndex = -1;
		return null;
	}

}

/// <summary>
/// One step of a storyline set in the inspector. amount is its target in units of its type, and
/// each trigger sits at a percent of that amount, given as a fraction from 0 to 1.
/// </summary>
[Serializable]
public class StoryPart {
	public string description;
	public StoryPartType type;
	public int amount;
	public StoreItemRefrence[] requiredItems;
	public bool[] haveToUseItems;
	public StoryTrigger[] triggers;

    public event GameController.generalDelegate OnProgressChanged;

	public bool mustShowToGoText = true;
	public virtual bool MustShowToGoText {
		get {
			return mustShowToGoText;
		}
	}

	/// <summary>
	/// Returns the last trigger, in array order, whose percent lies in (progress, progress + amount
	/// / this.amount]. Example: 1000 units, progress 0.2 and amount 150 give the window (0.2,
	/// 0.35], which holds a trigger at 0.3 but not one at 0.2.
	/// </summary>
	public virtual StoryTrigger HasAnyTrigger(float progress, float amount){
		StoryTrigger trigger = null;
		float percent = amount / this.amount;
		float p1 = progress;
		float p2 = progress + percent;
		for (int i = 0; i < triggers.Length; i++) {
			if (triggers[i].percent > p1 && triggers[i].percent <= p2) {
				trigger = triggers[i];
			}
		}
		return trigger;
	}

	public StoryPart(StoryPartType type){
		this.type = type;
	}

	/// <summary>
	/// Rounds the units left in the part, then subtracts p: 2000 at 0.5 with p of 300 gives 700.
	/// The result can drop below 0.
	/// </summary>
	public int GetToGoAmountAdding(int p, float NodeProgress){
		int amountToGo = Mathf.RoundToInt(amount - (amount * NodeProgress)) - p;
		return amountToGo;
	}
}

/// <summary>
/// Used past the last story part: its amount stays 0, it reports no trigger and it hides the to-go
/// text.
/// </summary>
public class EndlessStoryPart : StoryPart{
    public EndlessStoryPart() : base(StoryPartType.DoQuests){}
	public override StoryTrigger HasAnyTrigger (float progress, float amount)
	{
		return null;
	}

	public override bool MustShowToGoText {
		get {
			return false;
		}
	}
}

[Serializable]
public class StoreItemRefrence {
	public StoreCategories category;
	public int itemIndex;
}

[Serializable]
public class StoryTrigger {
	public float percent;
	public StoryTriggerType type;
	public StoryTriggerAction[] actions;
	public bool HasActionsOfType(StoryTriggerActionType type){
		for (int i = 0; i < actions.Length; i++) {
			if (actions[i].type == type) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns the first action of the type, or null.
	/// </summary>
	public StoryTriggerAction GetActionsOfType(StoryTriggerActionType type){
		for (int i = 0; i < actions.Length; i++) {
			if (actions[i].type == type) {
				return actions[i];
			}
		}
		return null;
	}
}

/// <summary>
/// Which fields matter depends on type: environment and destinationName for environment changes,
/// gameplay for gameplay changes, and prefab for companions and dialogs. For a companion, meters of
/// 0 or less keeps it until the next one.
/// </summary>
[Serializable]
public class StoryTriggerAction{
	public StoryTriggerActionType type;
	public Environments environment;
    public GameplayTypes gameplay;
	public GameObject prefab;
	public GameObject conversationPrefab;
	public string phoneConversationCallerName;
	public string destinationName;
	public string movie;
	public StartDialogType dialog;
	public int meters;
}
