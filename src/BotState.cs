/*
 * Defines three named bot modes as enum values: shoot, run and action.
 */
using UnityEngine;

public enum BotState
{
    shoot,
    run,
    action
}
