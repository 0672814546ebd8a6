/// <summary>
/// Names the HTTP methods a request can use, with fixed numeric values.
/// </summary>
public enum HttpVerb
{
    GET = 0,
    POST = 1,
    PUT = 2,
    DELETE = 3,
}
