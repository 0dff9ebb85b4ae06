/*
 * Builds and inspects event entries in a shared EventParameter, driven by inspector fields. Init
 * binds mEventParameter, and it must run before AddNewEvent or setEvent read that field.
 * AddNewEvent turns activingEventFunction and the fields below into a new BlockParam and appends
 * it to the event list. setEvent works the other way: it looks up an event by id, classifies it
 * with CheckEventParamType, and copies its target and triggers back into the editor fields.
 */
using UnityEngine;

public class GameEventEditor : MonoBehaviour
{
    /// <summary>
    /// 事件類型，用於判斷Event要如何產生
    /// </summary>
    public enum CommonGameEvent{
        free_style, //自由編輯
        wave,       //刷怪
        enemyTeam,  //小隊戰
        appear,     //出現
        disappear,  //消失
        battle_block,
        play_animation,     //播放動畫
        stop_animation,     //停止動畫
        spawn_elite_enemy,  //召喚菁英怪
        carry_player,       //結界套餐
        camera_path,        //暴雪鏡頭
        camera_cut,         //導演鏡頭
    };

    /// <summary>
    /// Target of AddNewEvent and source for setEvent lookups. It stays null until Init runs.
    /// </summary>
    public     EventParameter mEventParameter;      //事件資料
    public     EventParam     mEventParam;          //事件
    public     BlockParam     mBlockParam;          //布林參數
    
    /// <summary>
    /// 可用參數編輯實現的事件type,簡潔化inspector並產生此type的blockparam及eventParam，
    /// 若是free style則直接顯示EventParam。
    /// 僅作EventParam產生時的assign用，每次進SetEvent時會重新判斷。
    /// </summary>
    public CommonGameEvent activingEventFunction = CommonGameEvent.appear;

    public ESpawnTriggerGetIn entityTrigger; 
    /// <summary>
    /// Used as the off-trigger delay for carry_player, camera_path and camera_cut. camera_cut also
    /// copies it into floatParam.
    /// </summary>
    public float offTriggerDelay;
    /// <summary>
    /// AddNewEvent copies this into the new block info for the camera types. setEvent refills it
    /// from the loaded event.
    /// </summary>
    public GameObject eventTarget;
    public string start;
    public EnemySpawnTrigger OnTrigger;
    public EnemySpawnTrigger OffTrigger;
    public bool isLockCombatZoom;
    
    // Use this for initialization
    void Start () {
        
    }


   
    
    /// <summary>
    /// 重置事件的按鈕
    /// </summary>
    [ContextMenu("reset")]
    public void reset()
    {
        // Only writes a log line. The method can be run from the component's context menu.
        Debug.Log("asd");
    }
    
    // Update is called once per frame
    void Update () {
        
    }
    
    /// <summary>
    /// 第一次建立時使用，找EventParameter並初始化
    /// </summary>
    public void Init() 
    {
        // The component's own EventParameter wins. Otherwise the component on the object tagged
        // EventParams is used. If no object has that tag, find_obj is null and the GetComponent
        // call throws.
        if(gameObject != null){
            if(gameObject.GetComponent<EventParameter>() != null){
                mEventParameter = this.gameObject.GetComponent<EventParameter>();
            } else {
                GameObject find_obj = GameObject.FindWithTag("EventParams");
                mEventParameter = find_obj.GetComponent<EventParameter>();
            }
        }
    }
    
    /// <summary>
    /// button event， 新增event資料到EventParameter訂的Eventlist內
    /// 只在想創建新事件時按一次
    /// </summary>
    public void AddNewEvent()
    {
        BlockParam blockParam = new BlockParam();
        // The ID is the enum name, so it is not unique. For example, two camera_cut events both
        // get the ID "camera_cut".
        blockParam.ID = activingEventFunction.ToString();
        blockParam.m_OnTrigger = new EnemySpawnTrigger();
        blockParam.m_OffTrigger = new EnemySpawnTrigger();
        blockParam.m_BlockParam = new System.Collections.Generic.List<BlockInfoParam>();

        // appear, disappear, the animation types and spawn_elite_enemy get empty triggers and an
        // empty block list. So do wave, enemyTeam and free_style through default. Only the camera
        // types add one BlockInfoParam.
        switch(activingEventFunction){
        case CommonGameEvent.appear:
            break;
        case CommonGameEvent.disappear:
            break;
        case CommonGameEvent.play_animation:
            break;
        case CommonGameEvent.stop_animation:
            break;
        case CommonGameEvent.spawn_elite_enemy:
            break;
        case CommonGameEvent.carry_player:
            blockParam.m_OffTrigger.m_Delay = offTriggerDelay;
            break;
        case CommonGameEvent.camera_path:
            blockParam.m_OffTrigger.m_Delay = offTriggerDelay;
            BlockInfoParam BINP = new BlockInfoParam();
            BINP.func = EventFunction.cameraPath;
            BINP.target = eventTarget;
            blockParam.m_BlockParam.Add(BINP);
            break;
        case CommonGameEvent.camera_cut:
            blockParam.m_OffTrigger.m_Delay = offTriggerDelay;
            BlockInfoParam BINC = new BlockInfoParam();
            BINC.func = EventFunction.cameraCut;
            BINC.target = eventTarget;
            // With offTriggerDelay = 3, the event ends after 3 and the cut also receives 3 as its
            // float parameter.
            BINC.floatParam = offTriggerDelay;
            BINC.boolParam = isLockCombatZoom;
            blockParam.m_BlockParam.Add(BINC);
            break;
        default:
            break;
        }                
        // Throws if Init has not set mEventParameter.
        mEventParameter.m_BlockParams.Add(blockParam);
    }
    
    /// <summary>
    /// 找EventParameter上的component。
    /// </summary>
    /// <returns>
    /// The game event editor.
    /// </returns>
    public static GameEventEditor FindGameEventEditor()
    {
        // Throws if no object carries the EventParams tag. A missing editor component is added
        // rather than reported.
        GameObject GO = GameObject.FindWithTag("EventParams");
        GameEventEditor GEE = GO.GetComponent<GameEventEditor>();
        if (GEE != null) {
            return GEE;
        } else {
            GO.AddComponent<GameEventEditor>();
            GameEventEditor NEW_GEE = GO.GetComponent<GameEventEditor>();
            return NEW_GEE;
        }
    }
    
    /// <summary>
    /// 判斷EventParam是什麼CommonGameEvent的type，
    /// 重設EventParam的type屬性。
    /// </summary>
    /// <returns>
    /// The event param type.
    /// </returns>
    /// <param name='eventParam'>
    /// Event parameter to check.
    /// </param>
    public CommonGameEvent CheckEventParamType(EventParam eventParam)
    {
        //自動測試Type，若是EventParam(free style)
        if (eventParam.mEventType == CommonGameEvent.free_style)
        {
            
            System.Collections.Generic.List<EventFunction> EF_List = new System.Collections.Generic.List<EventFunction>();  
                
            //測試是否為BlockParam類型
            try
            {
                // If eventParam is not a BlockParam, this cast throws and control moves to the
                // outer catch, which tries WaveParam instead.
                BlockParam blockParam = (BlockParam)eventParam;
            
                //試成功後取每個event的function type來判斷。
                try
                  {
                    // Any exception in the inner block, such as a null block list, is caught
                    // below. The event is then reset to free_style.
                    foreach (BlockInfoParam I in blockParam.m_BlockParam)
                    {
                      EF_List.Add(I.func);
                    }

                    //功能list為0，則為free style．
                    if (EF_List.Count == 0) {

                      // An empty block list stays free_style, and mEventType is left unchanged.
                      return CommonGameEvent.free_style;

                    //功能list為1，則按照List上第一個的功能判斷是何種event type
                    } else if (EF_List.Count == 1){
                      
                      //依據功能填回eventParam的type
                      switch (EF_List[0]){
                        case EventFunction.appear:
                          eventParam.mEventType = CommonGameEvent.appear;
                          return CommonGameEvent.appear;
                        case EventFunction.disappear:
                          eventParam.mEventType = CommonGameEvent.disappear;
                          return CommonGameEvent.disappear;
                        case EventFunction.run:
                          // A run step is classified by what its target carries. An
                          // EliteSpawnPoint means spawn_elite_enemy, and an Animation means
                          // play_animation; EliteSpawnPoint is checked first. Unlike the other
                          // cases, this branch does not write the type back.
                          if(blockParam.m_BlockParam[0].target.GetComponent<EliteSpawnPoint>()){
                            return CommonGameEvent.spawn_elite_enemy;
                            }
        
                          if(blockParam.m_BlockParam[0].target.GetComponent<Animation>()){
                            return CommonGameEvent.play_animation;
                            }
                          return CommonGameEvent.free_style;
                          
                        case EventFunction.stop:
                          eventParam.mEventType = CommonGameEvent.stop_animation;
                          return CommonGameEvent.stop_animation;
                        case EventFunction.cameraCut:
                          eventParam.mEventType = CommonGameEvent.camera_cut;
                          return CommonGameEvent.camera_cut;
                        case EventFunction.cameraPath:
                          eventParam.mEventType = CommonGameEvent.camera_path;
                          return CommonGameEvent.camera_path;
                        default:
                          return CommonGameEvent.free_style;
                      }
          
                    } else if (EF_List.Count >= 2){
    
                      // Two or more functions cannot be shown as one simple type, so the event
                      // stays free_style.
                      return CommonGameEvent.free_style;
        
                    }

                    return CommonGameEvent.free_style;



                } catch (System.Exception){

                    eventParam.mEventType = CommonGameEvent.free_style;
                    return CommonGameEvent.free_style;

                }



            } catch (System.Exception){

                // If eventParam is neither a BlockParam nor a WaveParam, this cast throws out of
                // the method.
                WaveParam wave = (WaveParam)eventParam;

                //判斷是否為敵營
                if (wave.isEnemyTeam){
                    eventParam.mEventType = CommonGameEvent.enemyTeam;
                    return CommonGameEvent.enemyTeam;
                }

                eventParam.mEventType = CommonGameEvent.wave;
                return CommonGameEvent.wave;
            }

        }

        //不是EventParam(free style)的type
        //有可能為作者預設好一些type，或復原動態產生的
        return eventParam.mEventType;

    }
    
    /// <summary>
    /// Gets the event target.
    /// 若是Block Param能動態產生的時候也要能抓到target
    /// </summary>
    /// <returns>
    /// The event target.
    /// </returns>
    /// <param name='eventParam'>
    /// Event parameter.
    /// </param>
    public GameObject GetEventTarget(EventParam eventParam)
    {
        //不是block則不用取值，設定為null，inspector不顯示
        if (eventParam.mEventType == CommonGameEvent.wave || eventParam.mEventType == CommonGameEvent.enemyTeam)
        {
            return null;
        }

        BlockParam blockParam = (BlockParam)eventParam;

        // A target is returned only when there is exactly one block info. With zero or several
        // infos, null is returned.
        if (blockParam.m_BlockParam.Count == 1)
        {
            return blockParam.m_BlockParam[0].target;
        }

        return null;
    }
    
    /// <summary>
    /// 傳入事件id，取得該事件參數並填入編輯器的private屬性
    /// Sets the event.
    /// 供程式動態自順序放入事件時，parameter會自動帶入的func。
    /// </summary>
    /// <param name='id'>
    /// ID。
    /// </param>
    public void setEvent(string id)
    {
        // Empty or null ids are ignored, and the editor fields keep their previous values.
        if (id != string.Empty && id != null)
        {
            //事件
            mEventParam = mEventParameter.Find(id);   
            
            if(mEventParam != null){

                //判斷此事件的type以及取一個抓的到的起點
                activingEventFunction = CheckEventParamType(mEventParam);
                eventTarget = GetEventTarget(mEventParam);
            
                OnTrigger = mEventParam.m_OnTrigger;
                OffTrigger = mEventParam.m_OffTrigger;

            }

        }
    }
}
