/// <summary>
/// Stage callback receiving proto data, the current stage id and the total stage count.
/// </summary>
public delegate void ConstructionStageHandler(SVDataScript protoData, int stageId, int numStages);
