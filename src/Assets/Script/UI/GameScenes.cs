// Build indexes of the game's scenes
public enum GameScenes { MAIN = 1 };
