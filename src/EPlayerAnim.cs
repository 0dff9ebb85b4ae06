/// <summary>
/// Ids for player clips. Online_ names reuse 3 to 8, so Online_Stun equals Attack02 and
/// Online_PoisonGas equals Spray01.
/// </summary>
public enum EPlayerAnim
	{
        Idle            = 0,
        Move            = 1,
        MeleeAttck      = 2,//近战攻击
        Attack02        = 3,
        Attack03        = 4,
        Attack04        = 5,

        Infect          = 6,//感染     infect
        Fart            = 7,//吐痰     spit
        Spray01         = 8,//喷射     spray
        Spray02         = 9,//喷射     spray
        Spray03         = 10,//喷射    spray
        CrazyRush01     = 11,//疯狂冲锋01   hysterical  charge
        CrazyRush02     = 12,//疯狂冲锋02   hysterical  charge
        CrazyRush03     = 13,//疯狂冲锋03   hysterical  charge  

        Dead            = 14,
        BeHit           = 15,
        Convert         = 16,
        Floating        = 17,
        GetDown         = 18,
        Lying           = 19,
        GetUp           = 20,

        Stun            = 21,
        AttackInspire   = 22,//鼓舞        inspire
        AttackAllAttack = 23,//all-attack     全体攻击  get all together
        AttackBerserker = 24,//狂战       goriointons
        /// <summary>
        /// These overlap the ids above, so the same number means different clips depending on
        /// whether the Online_ set is in use.
        /// </summary>
        Online_Stun     = 3,
        Online_CrazyRush= 4,
        Online_PreShot  = 5,
        Online_Shooting = 6,
        Online_PostShot = 7,
        Online_PoisonGas= 8,
}
