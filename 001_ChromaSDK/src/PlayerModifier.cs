using System;
using UnityEngine;

/// <summary>
/// Per-player handicap set by the campaign: scales the fighter's health and speed and, for an AI
/// opponent, the brain's aggression, aim error, lock time and decision delays. With aiEnable the
/// player is handed to an AI using aiParameters.
/// </summary>
[Serializable]
public class PlayerModifier
{
    public bool aiEnable;
    public AIParameters aiParameters;
    public float healthScale = 1f;
    public float speedScale = 1f;
    public float agressionScale = 1f;
    public float targetErrorScale = 1f;
    public float lockTimeScale = 1f;
    public float decisionDelayScale = 1f;

    public void Apply(PlayerInfo player)
    {
        Character character = player.charController ? player.charController.character : null;
        if (character)
        {
            character.maxHP = Mathf.Max(1, Mathf.RoundToInt(character.maxHP * healthScale));
            character.currentHP = character.maxHP;
            character.maxSpeed *= speedScale;
        }

        if (aiEnable && aiParameters)
            player.EnableAI(aiParameters);
    }

    public void Apply(AIBrain brain)
    {
        AIParameters config = brain.config;
        config.aggression = Mathf.Clamp01(config.aggression * agressionScale);
        config.targetError *= targetErrorScale;
        config.lockTime *= lockTimeScale;
        config.decisionDelay *= decisionDelayScale;
        config.reactionTime *= decisionDelayScale;
    }
}
