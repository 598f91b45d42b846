/// <summary>
/// The training values kept by TrainValueManager.
/// </summary>
public enum TrainValueTag
{
    GoodFeeling,
}
