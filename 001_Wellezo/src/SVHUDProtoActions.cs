/*
 * Toggles the HUD through GameProtoActions.ToggleHUD, with both actions completing within Start.
 * HideHUD passes null, while ShowHUD passes param1 as the HUD name.
 */
using UnityEngine;

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class HideHUD : SVProtoActionController
{
	public string hud;

	public HideHUD(SVProtoAction data) : base(data)
	{
		this.hud = data.param1;
	}

	public override void Start()
	{
		GameProtoActions.ToggleHUD(false, null);
		this._isComplete = true;
	}
}

[System.Reflection.Obfuscation(Exclude = true)]
[UnityEngine.Scripting.Preserve(AllMembers = true)]
public class ShowHUD : SVProtoActionController
{
	public string hud;

	public ProtoExpression expression;

	public ShowHUD(SVProtoAction data) : base(data)
	{
		this.expression = data.expression;
		this.hud = data.param1;
	}

	public override void Start()
	{
		// A condition that evaluates to false completes the action without showing the HUD.
		if (!this.expression.EvaluateOrDefault(true))
		{
			this._isComplete = true;
			return;
		}
		GameProtoActions.ToggleHUD(true, this.hud);
		this._isComplete = true;
	}
}
