// Stand-in for FStage (Futile framework): the root container of a node tree. A stage and what it
// holds count as on stage from the start; Futile.AddStage puts it in the screen's stage order.
public class FStage : FContainer
{
	public string name;

	public FStage(string name)
	{
		this.name = name;
		_stage = this;
		_isOnStage = true;
	}
}
