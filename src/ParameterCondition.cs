/// <summary>
/// condition be sorat:
/// params[paramIndex] matchCondition[=,&lt;,&gt;,&gt;=,&lt;=] paramValue
/// </summary>
public struct ParameterCondition
{
    public int paramIndex;
    public MatchingOperators matchCondition;
    public int paramValue;
    
    /// <summary>
    /// Copies the three values as given; nothing here checks that paramIndex is in range.
    /// </summary>
    public ParameterCondition(int paramIndex, MatchingOperators matchCondition, int paramValue)
    {
        this.paramIndex = paramIndex;
        this.matchCondition = matchCondition;
        this.paramValue = paramValue;
    }
}
