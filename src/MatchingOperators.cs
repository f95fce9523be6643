/// <summary>
/// The comparisons of a ParameterCondition, in the order its comment lists them: =, &lt;, &gt;,
/// &gt;=, &lt;=.
/// </summary>
public enum MatchingOperators
{
    Equal,
    Less,
    Greater,
    GreaterOrEqual,
    LessOrEqual,
}
