/*
 * Builds monster stats and wave data for 45 stages from Excel workbooks read through the ODBC
 * Excel driver, then hands the waves to the per-stage monster managers. Start creates one
 * StageInfo child per stage and zeroes each manager's wave count. It then fills monster stats from
 * the invader sheet and creates one WaveInfo child per row of the Forest, Ice and Magma sheets.
 * WaveUpdate runs last, so all wave objects already sit under their stages when InitData and
 * SetWaveInfo run. StageInfoList and WaveData must already hold at least 45 slots each, with index
 * i of one matching index i of the other.
 */
using UnityEngine;
using System.Data;
using System.Data.Odbc;

public class GOP_UpdateData : MonoBehaviour {
	public DF_DataBase MyDB;
	/// <summary>
	/// Slots are overwritten in Start with generated objects named Stage1 to Stage45; the array
	/// must already have at least that length.
	/// </summary>
	public GameObject[] StageInfoList ;
	/// <summary>
	/// Row i of the invader sheet updates the DF_Monster on element i, for rows 0 to 66.
	/// </summary>
	public GameObject[] InvadorList ;
	/// <summary>
	/// One DF_MonsterManager per stage, in the same order as StageInfoList.
	/// </summary>
	public GameObject[] WaveData ;


	void Start (){
	
		for( int i=0 ; i<45 ; i++ ){
			StageInfoList[i] = new GameObject() ;
			StageInfoList[i].transform.parent = transform ;
			StageInfoList[i].name = "Stage"+(i+1).ToString( ) ;
			StageInfoList[i].AddComponent<StageInfo>( ) ;		
		}

		// Cleared before any sheet is read, so only waves passed in WaveUpdate reach the managers.
		for( int i=0 ; i<45 ; i++ ){
			WaveData[i].GetComponent<DF_MonsterManager>().m_iTotalWaveCount =0 ;
		}


		// The stage objects created above must exist before the wave readers run, because each
		// wave row is parented under one of them.
		readInvaderData( Application.dataPath+"/Data/inver_table.xls" ) ;
		readWaveData( Application.dataPath+"/Data/Wave_Data.xls" ) ;
		readItemData( Application.dataPath+"/Data/item_table.xls" ) ;

		WaveUpdate( ) ;
	}

	/// <summary>
	/// Calls InitData on all 45 stages first, then walks each stage's WaveInfoList and passes every
	/// wave's path, wave number, invader list, spawn time and four increase values to the
	/// DF_MonsterManager at the same index.
	/// </summary>
	void WaveUpdate( ){
		for( int i=0 ; i<45 ; i++ ){
			StageInfoList[i].GetComponent<StageInfo>( ).InitData( ) ;
		}

		for( int i=0 ; i<45 ; i++ ){
			foreach( GameObject WaveObj in StageInfoList[i].GetComponent<StageInfo>().WaveInfoList ){
				WaveInfo WI = WaveObj.GetComponent<WaveInfo>( ) ;
				WaveData[i].GetComponent<DF_MonsterManager>().SetWaveInfo( WI.MyPathNum , WI.iWaveNum , WI.InvaderList , WI.CreateTime , WI.IncreaseHp , WI.IncreaseGold ,WI.IncreaseSpeed , WI.IncreaseDrop ) ; 
			}
		}
	}

	void Update (){
	}

	/// <summary>
	/// Reads the Item sheet of the given workbook into a local DataTable through the Excel ODBC
	/// driver.
	/// </summary>
	void readItemData( string filetoread ){
		
		string conn = "Driver={Microsoft Excel Driver (*.xls)}; DriverId=790; Dbq=" + filetoread + ";";
		Debug.Log(conn);
		string sql = "SELECT * FROM [Item$]";
		OdbcConnection dbConn = new OdbcConnection(conn);
		OdbcCommand dbComm = new OdbcCommand(sql, dbConn);
		DataTable dt = new DataTable("YourData");
		
		dbConn.Open();
		OdbcDataReader dbReader= dbComm.ExecuteReader();
		dt.Load(dbReader);
		dbReader.Close();
		dbConn.Close();
	}

	/// <summary>
	/// Reads the base table sheet; each row i below 67 sets health, price, speed and drop chance on
	/// InvadorList[i] and rebuilds its AI flags from five AI code columns.
	/// </summary>
	void readInvaderData( string filetoread ){

		string conn = "Driver={Microsoft Excel Driver (*.xls)}; DriverId=790; Dbq=" + filetoread + ";";
		Debug.Log(conn);
		string sql = "SELECT * FROM [base table$]";
		OdbcConnection dbConn = new OdbcConnection(conn);
		OdbcCommand dbComm = new OdbcCommand(sql, dbConn);
		DataTable dt = new DataTable("YourData");

		dbConn.Open();
		OdbcDataReader dbReader= dbComm.ExecuteReader();
		dt.Load(dbReader);
		dbReader.Close();
		dbConn.Close();

		if (dt.Rows.Count > 0)
		{
			for (int i = 0; i < dt.Rows.Count; i++)
			{            
				// Rows from 67 on are skipped, so the sheet may hold more rows than InvadorList
				// has entries.
				if( i < 67 ){
					// Columns 4, 5 and 6 hold price, speed and health; each cell is unboxed as
					// double and then cast, so an empty or text cell throws InvalidCastException.
					InvadorList[ i ].GetComponent<DF_Monster>().m_iHealth = (int)(double)dt.Rows[i][dt.Columns[6].ColumnName];
					InvadorList[ i ].GetComponent<DF_Monster>().m_iExp = 0;
					InvadorList[ i ].GetComponent<DF_Monster>().m_iPrice = (int)(double)dt.Rows[i][dt.Columns[4].ColumnName];
					InvadorList[ i ].GetComponent<DF_Monster>().m_fSpeed = (float)(double)dt.Rows[i][dt.Columns[5].ColumnName];
					// Column 12 holds a percentage: 25 becomes 0.25f, and a fractional cell such
					// as 12.7 is truncated to 12 first, giving 0.12f.
					InvadorList[ i ].GetComponent<DF_Monster>().m_fItemDropProb = (int)(double)dt.Rows[i][dt.Columns[12].ColumnName] / 100.0f;
					// Clears all five AI flags so only the codes in this row end up enabled;
					// tuning values written by earlier Add_AI calls stay in place.
					Clear_AI( InvadorList[ i ] ) ;

					// Columns 7 to 11 each hold one AI code, applied in column order; zero or a
					// negative value means no ability.
					int iAI = (int)(double)dt.Rows[i][dt.Columns[7].ColumnName];
					if( iAI > 0 )
						Add_AI( InvadorList[ i ] , iAI ) ;

					iAI = (int)(double)dt.Rows[i][dt.Columns[8].ColumnName];
					if( iAI > 0 )
						Add_AI( InvadorList[ i ] , iAI ) ;
					
					iAI = (int)(double)dt.Rows[i][dt.Columns[9].ColumnName];
					if( iAI > 0 )
						Add_AI( InvadorList[ i ] , iAI ) ;
					
					iAI = (int)(double)dt.Rows[i][dt.Columns[10].ColumnName];
					if( iAI > 0 )
						Add_AI( InvadorList[ i ] , iAI ) ;
					
					iAI = (int)(double)dt.Rows[i][dt.Columns[11].ColumnName];
					if( iAI > 0 )
						Add_AI( InvadorList[ i ] , iAI ) ;
				}
			}
		}
		
	}


	/// <summary>
	/// All three sheets come from the same workbook; each sheet's stage number is offset into its
	/// own block of StageInfoList: Forest from index 0, Ice from 15, Magma from 30.
	/// </summary>
	void readWaveData( string filetoread ){

		ReadForest( filetoread ) ;
		ReadIce( filetoread ) ;
		ReadMagma( filetoread ) ;
	}

	/// <summary>
	/// Each row is one wave: columns 0 to 3 hold stage, wave, path and amount; 4 to 103 the 100
	/// invader entries; 104 to 108 spawn time and the hp, gold, speed and drop increases. The sheet
	/// therefore needs at least 109 columns.
	/// </summary>
	void ReadForest( string filetoread ){
		string conn = "Driver={Microsoft Excel Driver (*.xls)}; DriverId=790; Dbq=" + filetoread + ";";
		Debug.Log(conn);
		string sql = "SELECT * FROM [Forest$]";
		OdbcConnection dbConn = new OdbcConnection(conn);
		OdbcCommand dbComm = new OdbcCommand(sql, dbConn);
		DataTable dt = new DataTable("YourData");
		
		dbConn.Open();
		OdbcDataReader dbReader= dbComm.ExecuteReader();
		dt.Load(dbReader);
		dbReader.Close();
		dbConn.Close();
		
		if ( dt.Rows.Count > 0 )
		{
			for (int i = 0; i < dt.Rows.Count; i++)
			{            
				int iStageNum = (int)(double)dt.Rows[i][dt.Columns[0].ColumnName];						
				int iWaveNum = (int)(double)dt.Rows[i][dt.Columns[1].ColumnName];						
				int iPathNum = (int)(double)dt.Rows[i][dt.Columns[2].ColumnName];						
				int iAmount = (int)(double)dt.Rows[i][dt.Columns[3].ColumnName];						
				
				float fCreateTime = (float)(double)dt.Rows[i][dt.Columns[104].ColumnName];
				float fIncreaseHp = (float)(double)dt.Rows[i][dt.Columns[105].ColumnName];
				float fIncreaseGold = (float)(double)dt.Rows[i][dt.Columns[106].ColumnName];
				float fIncreaseSpeed = (float)(double)dt.Rows[i][dt.Columns[107].ColumnName];
				float fIncreaseDrop = (float)(double)dt.Rows[i][dt.Columns[108].ColumnName];

				GameObject WaveObj = new GameObject( ) ;
				
				WaveObj.AddComponent<WaveInfo>( ) ;
				WaveObj.name = "Wave"+iWaveNum.ToString( ) ;
				// Forest stage n goes under StageInfoList[n - 1]; a stage number of 0 gives index
				// -1 and throws IndexOutOfRangeException.
				WaveObj.transform.parent = StageInfoList[ iStageNum - 1 ].transform ;
				WaveObj.GetComponent<WaveInfo>( ).InvaderList = new int[ 100 ] ;

				// iStageNum keeps the number as written in the sheet, not the global stage index.
				WaveObj.GetComponent<WaveInfo>( ).iStageNum = iStageNum ;
				WaveObj.GetComponent<WaveInfo>( ).iWaveNum = iWaveNum ;
				WaveObj.GetComponent<WaveInfo>( ).CreateTime = fCreateTime ;
				WaveObj.GetComponent<WaveInfo>( ).MyPathNum = iPathNum ;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseHp = fIncreaseHp ;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseGold = fIncreaseGold ;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseSpeed = fIncreaseSpeed;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseDrop = fIncreaseDrop;

				// Column j lands at InvaderList[j - 4], so column 4 is entry 0 and column 103 is
				// entry 99.
				for( int j=4 ; j<104 ; j++ ){
					WaveObj.GetComponent<WaveInfo>( ).InvaderList[j-4] = (int)(double)dt.Rows[i][dt.Columns[j].ColumnName];		
				}
			}
		}
	}


	void ReadIce( string filetoread ){
		string conn = "Driver={Microsoft Excel Driver (*.xls)}; DriverId=790; Dbq=" + filetoread + ";";
		Debug.Log(conn);
		string sql = "SELECT * FROM [Ice$]";
		OdbcConnection dbConn = new OdbcConnection(conn);
		OdbcCommand dbComm = new OdbcCommand(sql, dbConn);
		DataTable dt = new DataTable("YourData");
		
		dbConn.Open();
		OdbcDataReader dbReader= dbComm.ExecuteReader();
		dt.Load(dbReader);
		dbReader.Close();
		dbConn.Close();
		
		if ( dt.Rows.Count > 0 )
		{
			for (int i = 0; i < dt.Rows.Count; i++)
			{            
				int iStageNum = (int)(double)dt.Rows[i][dt.Columns[0].ColumnName];						
				int iWaveNum = (int)(double)dt.Rows[i][dt.Columns[1].ColumnName];						
				int iPathNum = (int)(double)dt.Rows[i][dt.Columns[2].ColumnName];						
				int iAmount = (int)(double)dt.Rows[i][dt.Columns[3].ColumnName];						
				
				float fCreateTime = (float)(double)dt.Rows[i][dt.Columns[104].ColumnName];
				float fIncreaseHp = (float)(double)dt.Rows[i][dt.Columns[105].ColumnName];
				float fIncreaseGold = (float)(double)dt.Rows[i][dt.Columns[106].ColumnName];
				float fIncreaseSpeed = (float)(double)dt.Rows[i][dt.Columns[107].ColumnName];
				float fIncreaseDrop = (float)(double)dt.Rows[i][dt.Columns[108].ColumnName];
				GameObject WaveObj = new GameObject( ) ;
				
				WaveObj.AddComponent<WaveInfo>( ) ;
				WaveObj.name = "Wave"+iWaveNum.ToString( ) ;
				// Ice stages follow the Forest block: Ice stage 3 goes to index 17, the object
				// named Stage18.
				WaveObj.transform.parent = StageInfoList[ 15+iStageNum - 1 ].transform ;
				WaveObj.GetComponent<WaveInfo>( ).InvaderList = new int[ 100 ] ;
				
				WaveObj.GetComponent<WaveInfo>( ).iStageNum = iStageNum ;
				WaveObj.GetComponent<WaveInfo>( ).iWaveNum = iWaveNum ;
				WaveObj.GetComponent<WaveInfo>( ).CreateTime = fCreateTime ;
				WaveObj.GetComponent<WaveInfo>( ).MyPathNum = iPathNum ;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseHp = fIncreaseHp ;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseGold = fIncreaseGold ;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseSpeed = fIncreaseSpeed;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseDrop = fIncreaseDrop;
				
				for( int j=4 ; j<104 ; j++ ){
					WaveObj.GetComponent<WaveInfo>( ).InvaderList[j-4] = (int)(double)dt.Rows[i][dt.Columns[j].ColumnName];		
				}
			}
		}
	}
	
	void ReadMagma( string filetoread ){
		string conn = "Driver={Microsoft Excel Driver (*.xls)}; DriverId=790; Dbq=" + filetoread + ";";
		Debug.Log(conn);
		string sql = "SELECT * FROM [Magma$]";
		OdbcConnection dbConn = new OdbcConnection(conn);
		OdbcCommand dbComm = new OdbcCommand(sql, dbConn);
		DataTable dt = new DataTable("YourData");
		
		dbConn.Open();
		OdbcDataReader dbReader= dbComm.ExecuteReader();
		dt.Load(dbReader);
		dbReader.Close();
		dbConn.Close();
		
		if ( dt.Rows.Count > 0 )
		{
			for (int i = 0; i < dt.Rows.Count; i++)
			{            
				// Logs each row index before it is parsed, so the last logged number points at a
				// row that fails.
				Debug.Log( i ) ;
				int iStageNum = (int)(double)dt.Rows[i][dt.Columns[0].ColumnName];						
				int iWaveNum = (int)(double)dt.Rows[i][dt.Columns[1].ColumnName];						
				int iPathNum = (int)(double)dt.Rows[i][dt.Columns[2].ColumnName];						
				int iAmount = (int)(double)dt.Rows[i][dt.Columns[3].ColumnName];						
				
				float fCreateTime = (float)(double)dt.Rows[i][dt.Columns[104].ColumnName];
				float fIncreaseHp = (float)(double)dt.Rows[i][dt.Columns[105].ColumnName];
				float fIncreaseGold = (float)(double)dt.Rows[i][dt.Columns[106].ColumnName];
				float fIncreaseSpeed = (float)(double)dt.Rows[i][dt.Columns[107].ColumnName];
				float fIncreaseDrop = (float)(double)dt.Rows[i][dt.Columns[108].ColumnName];
				GameObject WaveObj = new GameObject( ) ;
				
				WaveObj.AddComponent<WaveInfo>( ) ;
				WaveObj.name = "Wave"+iWaveNum.ToString( ) ;
				// Magma stage n maps to index 29 + n, so stage 1 goes to index 30, the object
				// named Stage31.
				WaveObj.transform.parent = StageInfoList[ 30+iStageNum - 1 ].transform ;
				WaveObj.GetComponent<WaveInfo>( ).InvaderList = new int[ 100 ] ;
				
				WaveObj.GetComponent<WaveInfo>( ).iStageNum = iStageNum ;
				WaveObj.GetComponent<WaveInfo>( ).iWaveNum = iWaveNum ;
				WaveObj.GetComponent<WaveInfo>( ).CreateTime = fCreateTime ;
				WaveObj.GetComponent<WaveInfo>( ).MyPathNum = iPathNum ;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseHp = fIncreaseHp ;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseGold = fIncreaseGold ;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseSpeed = fIncreaseSpeed;
				WaveObj.GetComponent<WaveInfo>( ).IncreaseDrop = fIncreaseDrop;
				for( int j=4 ; j<104 ; j++ ){
					WaveObj.GetComponent<WaveInfo>( ).InvaderList[j-4] = (int)(double)dt.Rows[i][dt.Columns[j].ColumnName];		
				}
			}
		}
	}
	/// <summary>
	/// Turns off the five ability flags only; timing and count fields keep whatever values they
	/// held.
	/// </summary>
	void Clear_AI( GameObject Obj ){
		Obj.GetComponent<DF_Monster>( ).m_bCrouching = false ;
		Obj.GetComponent<DF_Monster>( ).m_bResurrection = false ;
		Obj.GetComponent<DF_Monster>( ).m_bSpeedy = false ;
		Obj.GetComponent<DF_Monster>( ).m_bWarp = false ;
		Obj.GetComponent<DF_Monster>( ).m_bSplit = false ;
	}
	/// <summary>
	/// Maps one AI code to an ability with fixed tuning: 1 crouching, 2 resurrection, 3 speed
	/// boost, 4 warp, 5 split. Any other code changes nothing, and a repeated code writes the same
	/// values again.
	/// </summary>
	void Add_AI( GameObject Obj , int iAI ){
		switch(iAI){
		case 1 :
			Obj.GetComponent<DF_Monster>( ).m_bCrouching=true ;
			Obj.GetComponent<DF_Monster>( ).m_fCrouchingDefenseRate=100 ;
			Obj.GetComponent<DF_Monster>( ).m_fCrouchingKeepTime=5 ;
			Obj.GetComponent<DF_Monster>( ).m_fCrouchingDelayTime=10 ;
			break ;
			
		case 2 :
			Obj.GetComponent<DF_Monster>( ).m_bResurrection=true ;
			Obj.GetComponent<DF_Monster>( ).m_iResurrectionCount=3 ;
			Obj.GetComponent<DF_Monster>( ).m_fResurrectionTime=10 ; 
			break ;
		case 3 :
			Obj.GetComponent<DF_Monster>( ).m_bSpeedy=true ;
			Obj.GetComponent<DF_Monster>( ).m_fAddSpeed = 2 ;
			Obj.GetComponent<DF_Monster>( ).m_fSpeedBoostTime = 3 ;
			Obj.GetComponent<DF_Monster>( ).m_fSBDelayTime = 10 ;
			break ;
		case 4 :
			Obj.GetComponent<DF_Monster>( ).m_bWarp=true ;
			Obj.GetComponent<DF_Monster>( ).m_iWarpCount=5 ;
			Obj.GetComponent<DF_Monster>( ).m_fWarpActionTime = 2 ;
			Obj.GetComponent<DF_Monster>( ).m_fWarpDelayTime=10 ;
			break ;
		case 5 :
			Obj.GetComponent<DF_Monster>( ).m_bSplit=true ;
			Obj.GetComponent<DF_Monster>( ).SplitCount=3 ;
			break ;
		}
	}
}
