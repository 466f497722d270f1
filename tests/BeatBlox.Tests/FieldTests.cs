/*
 * Checks the BlockManager rules on a running game: chains spreading by color, multiplier scoring,
 * chains from edge and corner beat blocks, refused swaps, beat-block placement and refilling after
 * the respawn time. Each test opens a Play and uses Field to rebuild the grid in a pattern where
 * no neighbours match. It then plants blocks, drives DecrementBeatBlocks or frames directly, and
 * reads the game's counters and fields such as life through play.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace BeatBlox.Tests
{
    // The play field's rules, on the running game's own block manager.
    public class FieldTests
    {
        /// <summary>
        /// A textureless block of the given color with multiplier 1 and timer 0. Movable accepts
        /// it, so chains, swaps and spawns treat it as an ordinary block.
        /// </summary>
        static Block Colored(int color)
        {
            return new Block(null, color, 1, 0, 30, false, false, null);
        }

        // a field in which no two neighbours share a color
        static BlockManager Field(Play play)
        {
            BlockManager field = play.Get<BlockManager>("blockManager");
            for (int x = 0; x < 10; x++)
                for (int y = 0; y < 8; y++)
                    field.grid[x, y] = Colored((x + 2 * y) % 5);
            // A drain of 5 and a life of 50 give the life assertions a known start. Calling Field
            // again resets the grid and life, but score, maxChain and blocksCleared keep their
            // totals.
            SongData song = play.Get<SongData>("songdata");
            song.lifeDrainPerBadChain = 5;
            play.Set("songdata", song);
            play.Set("life", 50f);
            return field;
        }

        static int Exploding(BlockManager field)
        {
            int count = 0;
            // Reads exploding on all 80 cells, so the grid must be full.
            foreach (Block block in field.grid)
                if (block.exploding)
                    count++;
            return count;
        }

        [Fact]
        public void AChainFollowsSameColoredNeighboursOnly()
        {
            using (Play play = new Play())
            {
                BlockManager field = Field(play);
                Assert.True(field.SpawnBeatBlock(new Point(4, 3), 1, false));
                // a run of a color of its own from the neighbour (5,3), right and down, next to other colors
                field.grid[5, 3] = Colored(9);
                field.grid[6, 3] = Colored(9);
                field.grid[6, 4] = Colored(9);
                field.grid[7, 4] = Colored(9);
                // The 1-beat timer falls to 0.75 and nothing explodes. The next 0.75 brings it to
                // 0, which runs Explode.
                field.DecrementBeatBlocks(0.25f);
                Assert.Equal(0, Exploding(field));
                field.DecrementBeatBlocks(0.75f);

                // The beat block, its four neighbours, then (6,3), (6,4) and (7,4) along the
                // color-9 run. chainLength is 8 - 1 = 7, so the score is 7 * 7 * 10 = 490.
                Assert.Equal(4 + 3 + 1, Exploding(field));
                Assert.True(field.grid[7, 4].exploding);
                Assert.False(field.grid[7, 3].exploding);
                // (7,4) is four steps out and (5,3) one, so with chainDelay 40 their countdowns
                // are 160 and 40 ms.
                Assert.True(field.grid[7, 4].explodeCountdown > field.grid[5, 3].explodeCountdown);
                Assert.Equal(7, play.Game.maxChain);
                Assert.Equal(7, play.Game.blocksCleared);
                Assert.Equal(7 * 7 * 10, play.Game.score);
                Assert.Equal(50f, play.Get<float>("life"));
            }
        }

        [Fact]
        public void AMultiplierMultipliesTheChainAndDoesNotCarryIt()
        {
            using (Play play = new Play())
            {
                BlockManager field = Field(play);
                field.SpawnBeatBlock(new Point(4, 3), 1, false);
                field.grid[6, 3] = new Block(null, -1, 3, 0, 30, false, false, null);
                // (7,3) takes (5,3)'s color 1 but sits past the ×3 multiplier, which is never
                // enqueued. (5,3)'s other neighbours are colors 4 and 3.
                field.grid[7, 3] = Colored(field.grid[5, 3].color); // past the multiplier
                field.DecrementBeatBlocks(1);

                Assert.True(field.grid[6, 3].exploding);
                Assert.False(field.grid[7, 3].exploding);
                // The chain holds the beat block, four neighbours and the multiplier. That gives a
                // length of 6 - 1 - 1 = 4, blocksCleared of 4 + 1 = 5 and a score of 4 * 4 * 10 *
                // 3 = 480.
                Assert.Equal(4, play.Game.maxChain);
                Assert.Equal(5, play.Game.blocksCleared);
                Assert.Equal(4 * 4 * 10 * 3, play.Game.score);
                // a chain of four around an inner beat block is a weak one
                Assert.Equal(45f, play.Get<float>("life"));
            }
        }

        [Fact]
        public void EdgeAndCornerBeatBlocksJudgeTheirChainsByTheirNeighbours()
        {
            using (Play play = new Play())
            {
                BlockManager field = Field(play);
                // right edge: three neighbours and one more block of the chain is not weak
                field.SpawnBeatBlock(new Point(9, 3), 1, true);
                // (9,3) touches only (9,2), (9,4) and (8,3). (7,3) takes (8,3)'s color 4, making a
                // chain of 4.
                field.grid[7, 3] = Colored(field.grid[8, 3].color);
                field.DecrementBeatBlocks(1);
                Assert.Equal(4, play.Game.maxChain);
                Assert.Equal(50f, play.Get<float>("life"));

                // bottom right corner: two neighbours alone are
                field = Field(play);
                field.SpawnBeatBlock(new Point(9, 7), 1, true);
                field.DecrementBeatBlocks(1);
                // The corner's two neighbours match none of their own neighbours, so only they and
                // the beat block explode, and the chain of 2 costs the drain of 5.
                Assert.Equal(3, Exploding(field));
                Assert.Equal(45f, play.Get<float>("life"));

                // bottom edge: three neighbours and one more block of the chain
                field = Field(play);
                play.Set("life", 50f);
                field.SpawnBeatBlock(new Point(4, 7), 1, true);
                // (4,5) takes the color 1 of (4,6): three neighbours plus one gives a chain of 4.
                field.grid[4, 5] = Colored(field.grid[4, 6].color);
                field.DecrementBeatBlocks(1);
                Assert.Equal(50f, play.Get<float>("life"));
            }
        }

        [Fact]
        public void SwapsSlideAndRefuseBeatBlocksAndEmptyCells()
        {
            using (Play play = new Play())
            {
                BlockManager field = Field(play);
                Block left = field.grid[2, 2], right = field.grid[3, 2];
                field.Swap(new Point(2, 2), new Point(3, 2));
                Assert.Same(right, field.grid[2, 2]);
                Assert.Same(left, field.grid[3, 2]);
                // Each moved block's drawOffset points back to its old cell, one BLOCK_SIZE of 48
                // pixels away.
                Assert.Equal(new Vector2(48, 0), right.drawOffset);
                Assert.Equal(new Vector2(-48, 0), left.drawOffset);

                field.SpawnBeatBlock(new Point(5, 5), 8, true);
                Block below = field.grid[5, 6];
                // Movable excludes beat blocks and disabled blocks, so Swap returns with both
                // cells unchanged, here and for (0,0) below.
                field.Swap(new Point(5, 5), new Point(5, 6));
                Assert.Same(below, field.grid[5, 6]);

                field.grid[0, 0].disabled = true;
                Block next = field.grid[1, 0];
                field.Swap(new Point(1, 0), new Point(0, 0));
                Assert.Same(next, field.grid[1, 0]);
            }
        }

        [Fact]
        public void OnlyAForcedBeatBlockTakesACellThatCannotHoldOne()
        {
            using (Play play = new Play())
            {
                BlockManager field = Field(play);
                Assert.True(field.SpawnBeatBlock(new Point(1, 1), 8, false));
                // A beat block is not Movable, so a second non-forced spawn fails and the first
                // timer of 8 stays.
                Assert.False(field.SpawnBeatBlock(new Point(1, 1), 16, false));
                Assert.Equal(8, field.grid[1, 1].timer);
                field.grid[2, 2].exploding = true;
                Assert.False(field.SpawnBeatBlock(new Point(2, 2), 16, false));
                Assert.True(field.SpawnBeatBlock(new Point(2, 2), 16, true));
                Assert.Equal(6, field.grid[2, 2].color);

                int placed = 0;
                // Random spawns land only on movable cells, and 2 of the 80 cells already hold
                // beat blocks, so at most 78 of the 200 tries succeed.
                for (int i = 0; i < 200; i++)
                    if (field.SpawnBeatBlock(4))
                        placed++;
                Assert.InRange(placed, 1, 79);
                // Every block is either a beat block or keeps the timer 0 that Colored gives, so
                // no spawn altered an ordinary block.
                foreach (Block block in field.grid)
                    Assert.True(block.color == 6 || block.timer == 0);
            }
        }

        [Fact]
        public void EmptiedCellsRefillAfterTheRespawnTime()
        {
            using (Play play = new Play())
            {
                BlockManager field = Field(play);
                // BlockManager.Update adds each frame's elapsed milliseconds to the disabled
                // block's timer. The test expects one frame to stay below 200, so the cell is kept
                // until the timer reaches 200.
                play.Game.blockRespawnTime = 200;
                Block gone = field.grid[3, 3];
                gone.disabled = true;
                play.Frames(1);
                Assert.Same(gone, field.grid[3, 3]);
                Assert.True(gone.disabledTimer > -800);
                play.Until(() => field.grid[3, 3] != gone, 5);
                Assert.True(gone.disabledTimer >= 200);
                Assert.False(field.grid[3, 3].disabled);
            }
        }
    }
}
