/*
 * Lists four game states: play, paused, failed and completed.
 */
using System;

public enum GameStates
{
    PLAY,
    PAUSED,
    FAILED,
    COMPLETED
}
