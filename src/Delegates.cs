/// <summary>
/// Declares two parameterless void callback delegate types, one for actions and one for completion.
/// </summary>
public delegate void OnAction();

public delegate void OnComplete();
