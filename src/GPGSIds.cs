/*
 * Holds compile-time string constants for achievements and for one leaderboard per game mode.
 * Nothing here runs; other code reads the values by constant name.
 */
using UnityEngine;

public static class GPGSIds {
  /// <summary>
  /// The constants are in no particular order: achievements 1 to 5 are mixed in with the eleven
  /// mode leaderboards.
  /// </summary>
  public const string achievement_3 = "ACHIEVEMENT_3_ID";
  public const string leaderboard_arcade_mode = "LEADERBOARD_ARCADE_MODE_ID";
  public const string achievement_5 = "ACHIEVEMENT_5_ID";
  public const string leaderboard_classic_mode = "LEADERBOARD_CLASSIC_MODE_ID";
  public const string leaderboard_bomb_mode = "LEADERBOARD_BOMB_MODE_ID";
  public const string achievement_4 = "ACHIEVEMENT_4_ID";
  public const string leaderboard_relay_mode = "LEADERBOARD_RELAY_MODE_ID";
  public const string leaderboard_double_mode = "LEADERBOARD_DOUBLE_MODE_ID";
  public const string leaderboard_fire_mode = "LEADERBOARD_FIRE_MODE_ID";
  public const string leaderboard_lightning_mode = "LEADERBOARD_LIGHTNING_MODE_ID";
  public const string leaderboard_frozen_mode = "LEADERBOARD_FROZEN_MODE_ID";
  public const string leaderboard_rush_mode = "LEADERBOARD_RUSH_MODE_ID";
  public const string leaderboard_zen_mode = "LEADERBOARD_ZEN_MODE_ID";
  public const string leaderboard_reverse_mode = "LEADERBOARD_REVERSE_MODE_ID";
  public const string achievement_1 = "ACHIEVEMENT_1_ID";
  public const string achievement_2 = "ACHIEVEMENT_2_ID";
}
