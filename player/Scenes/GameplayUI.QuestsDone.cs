using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The quests-done panel's clips. Its lines animator plays, once Q1, Q2 and Q3 are set, the
    /// line of each done quest in turn (AnimDone with the line at its end) and then the hand
    /// (HandIsDone twice); its exit animator's "Out" ends with Deactivate.
    /// </summary>
    static partial class GameplayUIScene
    {
        const float LineLength = 0.5f;

        static partial void FillQuestsDone(QuestsDonePanel panel)
        {
            Animator lines = panel.myAnimator;
            lines.gameObject.AddComponent<QuestLinesStates>().animator = lines;
            // Q3 is set last of the three, so its clip (either value) starts the lines.
            lines.AddClip("Q3", 1, 0f, (0f, "StartLines"));
            lines.AddClip("Q3", 0, 0f, (0f, "StartLines"));
            // One clip for each set of done lines, by QuestLinesStates.Done.
            for (int done = 1; done < 8; done++)
            {
                var events = new List<(float, string, object)>();
                float time = 0f;
                for (int line = 0; line < 3; line++)
                {
                    if ((done & 1 << line) != 0)
                    {
                        events.Add((time += LineLength, "AnimDone", line));
                    }
                }
                events.Add((time + LineLength / 2, "HandIsDone", null));
                events.Add((time + LineLength, "HandIsDone", null));
                lines.AddClip("lines", done, time + LineLength, events[0], events.GetRange(1, events.Count - 1).ToArray());
            }
            panel.exitAnimator.AddClip("Out", 0.5f, (0.5f, "Deactivate"));
        }
    }

    /// <summary>
    /// Stands in for the state machine of the quests-done panel's lines animator, whose
    /// transitions on Q1, Q2 and Q3 pick the lines to play: the panel sets each from whether that
    /// quest is finished, so the lines of the finished quests play, in one clip.
    /// </summary>
    sealed class QuestLinesStates : MonoBehaviour
    {
        public Animator animator;

        static int Done
        {
            get
            {
                int done = 0;
                for (int i = 0; i < 3; i++)
                {
                    done |= QuestManager.Instance[i].Finished ? 1 << i : 0;
                }
                return done;
            }
        }

        void StartLines()
        {
            animator.SetInteger("lines", Done);
        }
    }
}
