/// <summary>
/// 运营数据分析，当前使用友盟
/// </summary>
public static class OperationData
{
    public static IOperationDataAnalyser Analyser = new UmengDataAnalyser();
}
