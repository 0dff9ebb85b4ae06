/*
 * Stores in-app purchase rows edited in the Unity Inspector and lets callers look them up by
 * position or by product ID. Each IAPExchange keeps its numeric columns in m_Row, indexed by
 * EColumn, and its product ID and description in m_RowEx. IAPParameter publishes itself through a
 * static field in Awake.
 */
using UnityEngine;

[System.Serializable]
	public class IAPExchange
	{
		public enum EColumn
		{
			Dollar,
			Mithril,
			ExchangeMithril,
			Coin,
			Ore,
			NUM
		}
		/// <summary>
		/// Seven labels: the first five follow EColumn order and the last two name m_RowEx slots 0
		/// and 1.
		/// </summary>
		public static string[] ColumnNames = new string[]	{
		"金钱购买",
		"购买秘银",
		"秘银兑换",
		"金币",
		"矿石",
		"ProductID",
		"描述",
	};
		/// <summary>
		/// Sized by NUM, so it holds one float for each EColumn value before NUM.
		/// </summary>
		public float[] m_Row = new float[(int)EColumn.NUM];
		public string[] m_RowEx = new string[2]; // 0 : ProductID, 1 : Desc
	}
	public class IAPParameter : MonoBehaviour
	{

		public IAPExchange[] m_IAPExchange = null;

		public static IAPParameter sIntance = null;

		void Awake()
		{
			sIntance = this;
		}

		void Start()
		{

		}

        void Update()
        {
           
        }
        public int GetCount()
        {
            if (m_IAPExchange == null)
            {
                return 0;
            }
            return m_IAPExchange.Length;
        }
        /// <summary>
        /// An index outside 0..Length-1 logs an error and returns null instead of an entry.
        /// </summary>
        public IAPExchange GetIndex(int id)
        {
            if (id < 0 || id >= m_IAPExchange.Length)
            {
                Debug.LogError("Incorrect index : " + id);
                return null;
            }
            return m_IAPExchange[id];
        }
        /// <summary>
        /// Linear search comparing each m_RowEx[0] product ID; returns the first matching position,
        /// or -1 when none matches.
        /// </summary>
        public int GetIndex(string id)
        {
            for (int i = 0; i < m_IAPExchange.Length; i++)
            {
                if(m_IAPExchange[i].m_RowEx[0].Equals(id))
                {
                    return i;
                }
            }
            return -1;
        }
        public string GetID(int id)
        {
            return GetIndex(id).m_RowEx[0];
        }
        public string GetDesc(int id)
        {
            return GetIndex(id).m_RowEx[1];
        }
        /// <summary>
        /// Reads the Mithril column (EColumn.Mithril is 1) and adds 0.2 before truncating, so a
        /// stored 4.9 gives 5 and a stored 3.0 gives 3.
        /// </summary>
        public int GetMithrilNum(int id)
        {
            return (int)(GetIndex(id).m_Row[1]+0.2f);
        }
    }
