// A role entered the guard area (MonsterTargetPosition); role is null when it was not a player's role.
public delegate void TriggerEnterEvent(RoleAttributeBase role);
