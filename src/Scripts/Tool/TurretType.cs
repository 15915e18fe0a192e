/// <summary>
/// Thirteen turret kinds, valued 0 to 12 in declaration order.
/// </summary>
public enum TurretType
{
    Turret1 = 0, Turret2 = 1, Turret3 = 2, Turret4 = 3, Turret5 = 4, Turret6 = 5, Turret7 = 6, Turret8 = 7, Turret9 = 8, Turret10 = 9, Turret11 = 10, Turret12 = 11, Turret13 = 12
}
