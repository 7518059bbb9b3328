/// <summary>
/// Parameterless void callback type; multicast instances invoke every added method in order.
/// </summary>
public delegate void PauseMenuDelegate();
