using UnityEngine;

namespace Player
{
    /// <summary>
    /// The Loader scene's story (the StoryLine tagged "main-story") and the to-go templates of
    /// Formats. Eleven short parts starting in Tehran: a phone call, a friend met on the road who
    /// then rides along, a chase after the bike thief, a start dialogue, a call at the crash, the
    /// clothes for the wedding (part 7, the start of section 2 the main menu's cheat goes back
    /// to), a ride out to Jade Shomaal and back, and the ending movie. No part is of type Day: the
    /// story never counts one (StoryLine has no case for it), so the story would stop there.
    /// </summary>
    static partial class Loader
    {
        static partial void FillStory(StoryLine story, Formats formats)
        {
            story.tag = "main-story";
            story.startingEnvironment = Environments.Tehran;
            story.startingGameplay = GameplayTypes.Normal;
            Object.DestroyImmediate(story.startingCompanion);
            story.startingCompanion = null;
            Object.DestroyImmediate(story.startingDialog);
            story.startingDialog = _StartDialogue("Good Morning Tehran");

            story.story = new[]
            {
                _Part(StoryPartType.Distance, 100, "Ride across Tehran to your uncle's shop.",
                    _Trigger(0.5f, StoryTriggerType.StopTheHero, _Phone("Uncle", _Conversation("Uncle's Call",
                        "Uncle", "Where are you, nephew?", "You", "On my way!", "Uncle", "Come by the shop first.")))),
                _Part(StoryPartType.Distance, 100, "Your old friend Reza needs a ride.",
                    _Trigger(0.5f, StoryTriggerType.StopTheHero,
                        new StoryTriggerAction { type = StoryTriggerActionType.ConversationSomeOne, prefab = _Walker("Reza"),
                            conversationPrefab = _Conversation("Meeting Reza", "Reza", "Hey! Can you take me along?", "You", "Hop on!") },
                        new StoryTriggerAction { type = StoryTriggerActionType.AddCompanion, prefab = _Companion("Reza on the Bike") })),
                _Part(StoryPartType.Rounds, 1, "A thief took your bike! Run after him.",
                    _Trigger(0f, StoryTriggerType.StopTheHero, new StoryTriggerAction { type = StoryTriggerActionType.GameplayChange, gameplay = GameplayTypes.Chasing })),
                _Part(StoryPartType.DoQuests, 1, "You have your bike back. Finish a quest.",
                    _Trigger(0f, StoryTriggerType.StopTheHero,
                        new StoryTriggerAction { type = StoryTriggerActionType.GameplayChange, gameplay = GameplayTypes.Normal },
                        new StoryTriggerAction { type = StoryTriggerActionType.StartDialogue, prefab = _StartDialogue("Bike Back") })),
                _Part(StoryPartType.PlayForTime, 30, "Ride around Tehran for half a minute.",
                    _Trigger(0.5f, StoryTriggerType.WaitUntilCrash, _Phone("Mother", _Conversation("Mother's Call",
                        "Mother", "Are you all right?", "You", "Just a little fall, mum.")))),
                _Part(StoryPartType.Distance, 150, "Ride to the bazaar."),
                _Part(StoryPartType.Rounds, 1, "Ride one more round."),
                new StoryPart(StoryPartType.HaveItem)
                {
                    amount = 1,
                    description = "Dress up for the wedding.",
                    requiredItems = new[]
                    {
                        new StoreItemRefrence { category = StoreCategories.Shirts, itemIndex = 1 },
                        new StoreItemRefrence { category = StoreCategories.Pants, itemIndex = 1 },
                    },
                    haveToUseItems = new[] { true, false },
                    triggers = new StoryTrigger[0],
                },
                _Part(StoryPartType.Distance, 100, "Ride north to the wedding in Jade Shomaal.",
                    _Trigger(0.5f, StoryTriggerType.StopTheCameraAndLetHeroExit, _City(Environments.JadeShomaal, "Jade Shomaal"))),
                _Part(StoryPartType.Distance, 100, "Ride back home to Tehran.",
                    _Trigger(0.5f, StoryTriggerType.StopTheCameraAndLetHeroExit, _City(Environments.Tehran, "Tehran"))),
                _Part(StoryPartType.Distance, 60, "Get home.",
                    _Trigger(1f, StoryTriggerType.StopTheHero,
                        new StoryTriggerAction { type = StoryTriggerActionType.ConversationSomeOne,
                            conversationPrefab = _Conversation("Home", "Mother", "You're home at last!", "You", "And I'm staying.") },
                        new StoryTriggerAction { type = StoryTriggerActionType.Movie, movie = Movies.Ending })),
            };

            // One a StoryPartType, in its order.
            formats.storyToGoTemplates = new[] { "{0} to go", "{0} quests to go", "{0} to go", "{0} rounds to go", "Get the items{0}", "{0} days to go" };
        }

        static StoryPart _Part(StoryPartType type, int amount, string description, params StoryTrigger[] triggers)
        {
            return new StoryPart(type) { amount = amount, description = description, requiredItems = new StoreItemRefrence[0], haveToUseItems = new bool[0], triggers = triggers };
        }

        static StoryTrigger _Trigger(float percent, StoryTriggerType type, params StoryTriggerAction[] actions)
        {
            return new StoryTrigger { percent = percent, type = type, actions = actions };
        }

        static StoryTriggerAction _Phone(string caller, GameObject conversation)
        {
            return new StoryTriggerAction { type = StoryTriggerActionType.ConversationPhone, phoneConversationCallerName = caller, conversationPrefab = conversation };
        }

        static StoryTriggerAction _City(Environments city, string name)
        {
            return new StoryTriggerAction { type = StoryTriggerActionType.EnvironmentChange, environment = city, destinationName = name };
        }

        /// <summary>A conversation prefab: speaker and line, by pairs.</summary>
        static GameObject _Conversation(string name, params string[] speakersAndLines)
        {
            GameObject go = Build.Go(name);
            Conversation conversation = go.AddComponent<Conversation>();
            conversation.lines = new Conversation.Line[speakersAndLines.Length / 2];
            for (int i = 0; i < conversation.lines.Length; i++)
            {
                conversation.lines[i] = new Conversation.Line { speaker = speakersAndLines[2 * i], text = speakersAndLines[2 * i + 1] };
            }
            return Build.Prefab(go);
        }

        /// <summary>A start dialogue prefab: two lines of two seconds, half a second apart.</summary>
        static GameObject _StartDialogue(string name)
        {
            GameObject go = Build.Go(name);
            StartingDialogue dialogue = Build.Add<StartingDialogue>(go);
            dialogue.clips = City.Clips(name, 2, 2f);
            dialogue.delayBetweenDialogues = 0.5f;
            return Build.Prefab(go);
        }

        /// <summary>A person who walks up to the stopped hero and then talks.</summary>
        static GameObject _Walker(string name)
        {
            StoryHitchhiker walker = City.Item<StoryHitchhiker>(name, null);
            walker.type = NPCType.PesareJavanJ;
            walker.leftX = -0.4f;
            walker.rightX = 0.4f;
            walker.walkingSpeed = 3f;
            walker.walkingRefrenceSpeed = 1f;
            walker.stopDistance = 2f;
            return Build.Prefab(walker.gameObject);
        }

        /// <summary>A companion riding behind the hero, with his lines.</summary>
        static GameObject _Companion(string name)
        {
            Companion companion = City.Item<Companion>(name, null);
            // Left empty as the editor leaves it: HopOn takes the parent it had then.
            Object.DestroyImmediate(companion.defaultParent.gameObject);
            companion.defaultParent = null;
            companion.positionOffset = new Vector3(-0.3f, 0.4f, 0f);
            companion.hopOnDialogues = City.Clips("Reza Hop On");
            companion.nearmissDialogues = City.Clips("Reza Near Miss");
            companion.crashDialogues = City.Clips("Reza Crash");
            companion.takeOffDialogues = City.Clips("Reza Take Off");
            return Build.Prefab(companion.gameObject);
        }
    }
}
