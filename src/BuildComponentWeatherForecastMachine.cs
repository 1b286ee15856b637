/// <summary>
/// Machine that forecasts the weather while it has power.
/// </summary>
public class BuildComponentWeatherForecastMachine : BuildComponentConsumer
{
}
