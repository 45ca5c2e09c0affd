/// <summary>
/// The AI driver under the name that VehicleWay looks for first.
/// </summary>
public class CarController : AIVehicle {
}
