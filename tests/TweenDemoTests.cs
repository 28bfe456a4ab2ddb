/*
 * Checks two tween demo components by reading transforms after set spans of frames: Basics must
 * move both cubes back and forth endlessly, and Sequences must play a two-second timeline forward
 * and back twice and then stop.
 */
using UnityEngine;
using Xunit;

namespace pelvitor.Tests
{
    public class TweenDemoTests : SceneTest
    {
        [Fact]
        public void BasicsMovesBothCubesByTheOffsetAndBackForEver()
        {
            Transform cubeA = new GameObject("CubeA").transform;
            Transform cubeB = new GameObject("CubeB").transform;
            Add<Basics>("Basics", b =>
            {
                b.cubeA = cubeA;
                b.cubeB = cubeB;
            });
            // Each second flips between the offset end and the start, so the third sample matches
            // the first.
            foreach (Vector3 expected in new[] { new Vector3(-2, 2, 0), Vector3.zero, new Vector3(-2, 2, 0) })
            {
                RunSeconds(1);
                AssertNear(expected, cubeA.position);
                AssertNear(expected, cubeB.position);
            }
        }

        [Fact]
        public void SequencePlaysItsTimelineForwardAndBackFourTimes()
        {
            Transform target = new GameObject("Target").transform;
            Add<Sequences>("Sequences", s => s.target = target);
            RunSeconds(1);
            AssertNear(new Vector3(2, 2, 0), target.position);
            AssertNear(new Vector3(0, 135, 0), target.localEulerAngles);
            AssertNear(new Vector3(1, 1, 1), target.localScale);
            RunSeconds(1);
            AssertNear(new Vector3(4, 2, 0), target.position);
            AssertNear(new Vector3(1, 0.2f, 1), target.localScale);
            // At 3 s the timeline runs backward, so it is back at its 1 s state.
            RunSeconds(1);
            AssertNear(new Vector3(2, 2, 0), target.position);
            AssertNear(new Vector3(1, 1, 1), target.localScale);
            RunSeconds(3);
            AssertNear(new Vector3(4, 2, 0), target.position);
            // Forward 0–2 s, back 2–4 s, forward 4–6 s, back 6–8 s; at 8.5 s it rests at the
            // start.
            RunSeconds(2.5f);
            AssertNear(Vector3.zero, target.position);
            AssertNear(Vector3.zero, target.localEulerAngles);
            AssertNear(new Vector3(1, 1, 1), target.localScale);
        }
    }
}
