// Stand-in for the DragonBones runtime's animation player (DragonBones.Animation, AnimationState, EventObject): times one animation at a time.
using System;

namespace DragonBones
{
    public class EventObject
    {
        public string name;
    }

    public class AnimationState
    {
        internal readonly string name;
        internal readonly int playTimes;
        internal int loops;
        internal bool playing;

        internal AnimationState(string name, int playTimes)
        {
            this.name = name;
            this.playTimes = playTimes;
        }

        /// <summary>Time into the current loop.</summary>
        public float currentTime { get; internal set; }

        /// <summary>Length of one loop.</summary>
        public float totalTime { get; } = Animation.Duration;
    }

    public class Animation
    {
        /// <summary>Every animation lasts one second; there is no animation data.</summary>
        internal const float Duration = 1f;

        readonly Action<string> dispatch;
        public float timeScale = 1;

        internal Animation(Action<string> dispatch)
        {
            this.dispatch = dispatch;
        }

        public AnimationState lastAnimationState { get; private set; }

        public bool isPlaying => lastAnimationState != null && lastAnimationState.playing;

        /// <summary>playTimes: 0 loops for ever, -1 plays once.</summary>
        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            // A playTimes of -1 becomes one play here, whereas the DragonBones runtime takes -1 as
            // the play count set in the animation data.
            lastAnimationState = new AnimationState(animationName ?? lastAnimationState?.name, playTimes < 0 ? 1 : playTimes) { playing = true };
            dispatch("start");
            return lastAnimationState;
        }

        public AnimationState GotoAndStopByProgress(string animationName, float progress = 0)
        {
            lastAnimationState = new AnimationState(animationName, 1);
            lastAnimationState.currentTime = Math.Clamp(progress, 0, 1) * lastAnimationState.totalTime;
            return lastAnimationState;
        }

        /// <summary>Stops the named animation, or any with a null name.</summary>
        public void Stop(string animationName)
        {
            if (lastAnimationState != null && (animationName == null || animationName == lastAnimationState.name))
                lastAnimationState.playing = false;
        }

        internal void Advance(float deltaTime)
        {
            var state = lastAnimationState;
            if (state == null || !state.playing) return;
            state.currentTime += deltaTime * timeScale;
            while (state.playing && state.currentTime >= state.totalTime)
            {
                if (state.playTimes > 0 && ++state.loops >= state.playTimes)
                {
                    state.currentTime = state.totalTime;
                    state.playing = false;
                    dispatch("complete");
                }
                else
                {
                    state.currentTime -= state.totalTime;
                    dispatch("loopComplete");
                }
            }
        }
    }
}
