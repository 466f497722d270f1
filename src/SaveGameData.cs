namespace BeatBlox
{
    //what SaveData writes to the storage device and LoadData reads back
    public struct SaveGameData
    {
        public float bgmVolume;
        public float sfxVolume;
        /// <summary>
        /// array fields are null in a default value of this struct until they are assigned
        /// </summary>
        public bool[] stage5UnlockStatus;
        public bool[] jukeboxUnlockStatus;
        public bool anotherModeUnlocked;
        public bool rumble;
        public int[] scores;
        public string[] highScoreNames;
    }
}
