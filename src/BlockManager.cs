using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BeatBlox
{
    //the 10 x 8 play field: colored blocks, multiplier blocks and the beat blocks that blow them up
    public class BlockManager : GameComponent
    {
        /// <summary>
        /// the grid size is also written out in Cursor as 9 and 7 (Move) and 48 and 165 (Draw), so
        /// a change here has to be made there too
        /// </summary>
        const int GRID_WIDTH = 10;
        const int GRID_HEIGHT = 8;
        const int GRID_Y = 165;
        const int BLOCK_SIZE = 48;
        const int COLORS = 5;
        /// <summary>
        /// outside 0..COLORS-1, so a beat block never matches the color of a colored block; Movable
        /// also keeps it out of swaps and chains
        /// </summary>
        const int BEAT_BLOCK = 6;
        /// <summary>
        /// no colored block has this color, but multipliers join a chain by their multiplier value,
        /// not by color (see Explode)
        /// </summary>
        const int MULTIPLIER = -1; //color of a multiplier block, which chains with nothing

        public Block[,] grid = new Block[GRID_WIDTH, GRID_HEIGHT];

        BeatBlox game;
        Random random = new Random();

        Texture2D[] blockTextures = new Texture2D[COLORS];
        /// <summary>
        /// indexed by the multiplier value, so only slots 2 and 3 are loaded and 0 and 1 stay null
        /// </summary>
        Texture2D[] multiplierTextures = new Texture2D[4];
        Texture2D beatBlockTexture;
        Texture2D explosionTexture;

        int explosionMillisecondsPerFrame = 30;
        int chainDelay = 40; //how much later each step along a chain explodes

        public BlockManager(BeatBlox game)
            : base(game)
        {
            this.game = game;
        }

        public override void Initialize()
        {
            for (int i = 0; i < COLORS; i++)
                blockTextures[i] = Game.Content.Load<Texture2D>(@"images\blocks\block" + i);
            multiplierTextures[2] = Game.Content.Load<Texture2D>(@"images\blocks\multiplier2");
            multiplierTextures[3] = Game.Content.Load<Texture2D>(@"images\blocks\multiplier3");
            beatBlockTexture = Game.Content.Load<Texture2D>(@"images\blocks\beatblock");
            explosionTexture = Game.Content.Load<Texture2D>(@"images\blocks\explosion");
            base.Initialize();
        }

        Block RandomBlock()
        {
            // out of 100 rolls: 0-1 give a x3 multiplier (2%), 2-5 a x2 multiplier (4%), the other
            // 94 a colored block, about 18.8% for each of the 5 colors
            int roll = random.Next(100);
            if (roll < 2)
                return new Block(multiplierTextures[3], MULTIPLIER, 3, 0, explosionMillisecondsPerFrame, false, false, explosionTexture);
            if (roll < 6)
                return new Block(multiplierTextures[2], MULTIPLIER, 2, 0, explosionMillisecondsPerFrame, false, false, explosionTexture);
            int color = random.Next(COLORS);
            return new Block(blockTextures[color], color, 1, 0, explosionMillisecondsPerFrame, false, false, explosionTexture);
        }

        //fills every cell (or only the empty ones) with random blocks
        public void FillGrid(bool clear)
        {
            for (int x = 0; x < GRID_WIDTH; x++)
                for (int y = 0; y < GRID_HEIGHT; y++)
                    if (clear || grid[x, y] == null)
                        grid[x, y] = RandomBlock();
        }

        //a cell that can be swapped, or become a beat block
        bool Movable(Point p)
        {
            Block block = grid[p.X, p.Y];
            return block != null && !block.disabled && !block.exploding && block.color != BEAT_BLOCK;
        }

        public void Swap(Point a, Point b)
        {
            if (!Movable(a) || !Movable(b))
                return;

            Block temp = grid[a.X, a.Y];
            grid[a.X, a.Y] = grid[b.X, b.Y];
            grid[b.X, b.Y] = temp;
            //slide each block from where it was
            grid[a.X, a.Y].drawOffset = new Vector2((b.X - a.X) * BLOCK_SIZE, (b.Y - a.Y) * BLOCK_SIZE);
            grid[b.X, b.Y].drawOffset = new Vector2((a.X - b.X) * BLOCK_SIZE, (a.Y - b.Y) * BLOCK_SIZE);
        }

        //a beat block on a random cell; false when that cell can't take one
        public bool SpawnBeatBlock(float timer)
        {
            // one try only: a cell holding a beat block or an exploding, disabled or empty block
            // fails instead of picking another cell
            return SpawnBeatBlock(new Point(random.Next(GRID_WIDTH), random.Next(GRID_HEIGHT)), timer, false);
        }

        //a beat block on the given cell; a forced one takes the cell whatever is on it
        public bool SpawnBeatBlock(Point location, float timer, bool force)
        {
            // a forced spawn skips Movable, so it replaces even a beat block or an exploding,
            // disabled or empty cell, and the block it replaces is never scored
            if (!force && !Movable(location))
                return false;

            grid[location.X, location.Y] = new Block(beatBlockTexture, BEAT_BLOCK, 1, timer, explosionMillisecondsPerFrame, false, false, explosionTexture);
            return true;
        }

        //counts every beat block down by the given number of beats and explodes those that reach zero
        public void DecrementBeatBlocks(float beats)
        {
            for (int x = 0; x < GRID_WIDTH; x++)
            {
                for (int y = 0; y < GRID_HEIGHT; y++)
                {
                    Block block = grid[x, y];
                    if (block != null && block.color == BEAT_BLOCK && !block.exploding && !block.disabled)
                    {
                        // the timer counts beats, so fractions work: a timer of 1 lasts through
                        // 0.25 and explodes after 0.75 more
                        block.timer -= beats;
                        if (block.timer <= 0)
                        {
                            block.timer = 0;
                            // Explode only marks blocks as exploding and changes no cell, so the
                            // scan can go on over the same grid; chains never take other beat
                            // blocks, so those keep counting down
                            Explode(x, y);
                        }
                    }
                }
            }
        }

        void StartExplosion(Block block, float countdown)
        {
            block.exploding = true;
            block.explodeCountdown = countdown;
            block.sheetSize = new Point(4, 4);
        }

        //the beat block destroys its four neighbours, each chaining onto neighbouring blocks of the same color;
        //multiplier blocks touching the chain multiply its score and don't carry it on
        void Explode(int x, int y)
        {
            // the beat block itself goes off at once
            StartExplosion(grid[x, y], 0);

            Point[] directions = { new Point(0, -1), new Point(0, 1), new Point(-1, 0), new Point(1, 0) };
            // also the visited set; the walk is breadth first, so each value is the fewest steps
            // from the beat block, and the delay grows by chainDelay per step, e.g. 4 steps
            // explode 160 ms after the beat block
            Dictionary<Point, int> chain = new Dictionary<Point, int>(); //cell, steps from the beat block
            Queue<Point> queue = new Queue<Point>();
            chain[new Point(x, y)] = 0;
            queue.Enqueue(new Point(x, y));
            int multiplier = 1;
            int multipliers = 0;
            while (queue.Count > 0)
            {
                Point p = queue.Dequeue();
                Block from = grid[p.X, p.Y];
                foreach (Point d in directions)
                {
                    Point n = new Point(p.X + d.X, p.Y + d.Y);
                    // Movable also turns away blocks still exploding from an earlier chain, so no
                    // block is scored twice
                    if (n.X < 0 || n.X >= GRID_WIDTH || n.Y < 0 || n.Y >= GRID_HEIGHT || chain.ContainsKey(n) || !Movable(n))
                        continue;
                    Block block = grid[n.X, n.Y];
                    // the beat block takes all four neighbours whatever their color; beyond them
                    // only the same color follows, and a multiplier joins from any side; from is
                    // never a multiplier, as multipliers are not queued
                    if (block.multiplier == 1 && from.color != BEAT_BLOCK && block.color != from.color)
                        continue;
                    chain[n] = chain[p] + 1;
                    StartExplosion(block, chain[n] * chainDelay);
                    // not queued, so the chain stops at a multiplier; several multiply together,
                    // e.g. x2 and x3 give x6
                    if (block.multiplier > 1)
                    {
                        multiplier *= block.multiplier;
                        multipliers++;
                    }
                    else
                    {
                        queue.Enqueue(n);
                    }
                }
            }

            //the beat block and the multipliers aren't part of the chain
            int chainLength = chain.Count - 1 - multipliers;
            // grows with the square of the length: 7 blocks at x1 give 490, 4 blocks at x3 give
            // 480
            game.score += chainLength * chainLength * 10 * multiplier;
            // multipliers count as cleared blocks but not toward maxChain
            game.blocksCleared += chainLength + multipliers;
            game.blocksLeft -= chainLength + multipliers;
            if (chainLength > game.maxChain)
                game.maxChain = chainLength;
            game.AddLife(chainLength, x, y);
        }

        public override void Update(GameTime gameTime)
        {
            for (int x = 0; x < GRID_WIDTH; x++)
            {
                for (int y = 0; y < GRID_HEIGHT; y++)
                {
                    Block block = grid[x, y];
                    if (block == null)
                        continue;
                    // a disabled block is replaced only once disabledTimer, counted in
                    // milliseconds, reaches game.blockRespawnTime
                    block.Update(gameTime);
                    //refill emptied cells after the respawn time
                    if (block.disabled)
                    {
                        block.disabledTimer += gameTime.ElapsedGameTime.Milliseconds;
                        if (block.disabledTimer >= game.blockRespawnTime)
                            grid[x, y] = RandomBlock();
                    }
                }
            }
            base.Update(gameTime);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, int blackValue)
        {
            for (int x = 0; x < GRID_WIDTH; x++)
                for (int y = 0; y < GRID_HEIGHT; y++)
                    if (grid[x, y] != null)
                        grid[x, y].Draw(gameTime, spriteBatch, new Vector2(BeatBlox.GRID_X + x * BLOCK_SIZE, GRID_Y + y * BLOCK_SIZE), game.scale, blackValue);
        }
    }
}
