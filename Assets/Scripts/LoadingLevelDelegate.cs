/// <summary>
/// Parameterless void callback type, so any no-argument, no-result method can be assigned.
/// </summary>
public delegate void LoadingLevelDelegate();
