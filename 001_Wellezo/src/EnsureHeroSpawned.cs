/*
 * Moves a character, looked up by characterName, onto a named marker object, turns it to a yaw of
 * y degrees and starts its idle animation. The action completes only when the marker is found.
 * ForceComplete does the same placement if Start never ran.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object; // Disambiguate between C# and Unity objects

[PreserveAttribute (AllMembers = true)]
//Spawns a hero character if one does not exist
public class EnsureHeroSpawned : SVProtoActionController
{
    public string gameObjectName;
    public string characterName;
    public int y;

    public EnsureHeroSpawned (SVProtoAction data) : base(data)
    {
        this.gameObjectName = data.param1;
        this.characterName = data.param2;
        this.y = GetInt(data.param3);
    }

    public override void Start()
    {
        if (this.SpawnHero())
            this._isComplete = true;
    }

    private bool SpawnHero()
    {
        GameObject target= GameActionUtils.FindObjectByName(this.gameObjectName);
        // A missing marker returns false, so Start leaves _isComplete unset.
        if (target == null)
        {
            GameProtoActions.LogError("can't find target");
            return false;
        }

        GameObject character = IntroduceFarmHand.GetCharacterObjectForFTUE(this.characterName);
        // A missing character is not treated as an error: the method still returns true, so the
        // action completes without moving anything.
        if (character != null)
        {
            character.transform.position = target.transform.position;
            // Only the Y axis turns the character; for example, y = 90 turns its forward direction
            // from world +Z to +X.
            character.transform.rotation = Quaternion.Euler(0.0f, (float) this.y, 0.0f);
            AnimationPlayer component = character.GetComponent<AnimationPlayer>();
            component.CrossFade("idle_01", false, float.NegativeInfinity, 0.025f, null, null);
        }

        return true;
    }

    public override void ForceComplete()
    {
        base.ForceComplete();
        // Placement happens here only when Start never ran. A Start that ran but could not find
        // the marker is not retried.
        if (this._hasStarted)
            return;

        this.SpawnHero();
    }
}
