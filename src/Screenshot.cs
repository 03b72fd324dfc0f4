/*
 * Keeps one persistent instance that, on request, hides listed objects until the current frame has
 * rendered and then restores them, and offers static helpers for building file names and
 * remembering a save folder. Start enforces the single instance and marks it to survive scene
 * loads. The coroutine records each object's active state in a parallel list before hiding it,
 * waits for end of frame, then restores from that list, so the two lists must keep the same
 * indexes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Screenshot : MonoBehaviour
{
    public List<GameObject> disableGameObject = new List<GameObject>();
    /// <summary>
    /// Same indexes as disableGameObject; rebuilt on each capture.
    /// </summary>
    public List<bool> disableGameObjectPreState = new List<bool>();

    #region 标准unity单例模式

    public static Screenshot instance = null;	//用于帮助访问其他脚本

    #endregion

    #region Other

    void Reset()
    {
        Init();
    }

    void Start()
    {
        Debug.Log( this.gameObject.name + " Start :" + Time.time );

        // A second copy removes its whole GameObject, or only itself when it shares the instance's
        // GameObject, so the surviving instance is never destroyed.
        if ( ( instance != null ) && ( instance != this ) )
        {

            if( instance.gameObject != this.gameObject ) {
                Destroy( this.gameObject );//销毁后来被添加到场景的脚本实例
            }

            if( instance.gameObject == this.gameObject ) {
                Destroy( this );//销毁后来被添加到场景的脚本实例
            }
        }
        else
        {
            Init( );

            instance = this; 
			DontDestroyOnLoad( gameObject );
        }
    }

    void Init()
    {
        string previousGameObjectName = this.gameObject.name + " -> Init :";

        // The log line then shows the old name, an arrow, and the class name the object is renamed
        // to.
        this.gameObject.name =  typeof( Screenshot ).ToString( );

        previousGameObjectName += this.gameObject.name;

        Debug.Log( previousGameObjectName );
    }

    #endregion


    [ContextMenu( "GetScreenShot" )]
    public void GetScreenShot() {

        StartCoroutine( StartGetScreenShot() );
    }

    public IEnumerator StartGetScreenShot()
    {
        this.disableGameObjectPreState.Clear( );

        for (int i = 0; i < this.disableGameObject.Count; i++) {
            
            if( disableGameObject[i] != null ) {

                this.disableGameObjectPreState.Add( disableGameObject[ i ].activeSelf );

                if( disableGameObject[ i ].activeSelf ) {
                    disableGameObject[ i ].SetActive( false );
                }

            } else {
                // A placeholder for null entries keeps the state list aligned with the object
                // list.
                this.disableGameObjectPreState.Add( false );
            }

        }

        yield return new WaitForEndOfFrame();

        for( int i = 0 ; i < this.disableGameObject.Count ; i++ ) {

            if( disableGameObject[i] != null && disableGameObject[ i ].activeSelf != this.disableGameObjectPreState[i] ) {
                disableGameObject[ i ].SetActive( this.disableGameObjectPreState[i] );
            }

        }

    }

    public static string FolderSeparatedStr() {

        if( Application.dataPath.Contains( "/" ) ) {
            return "/";
        } else {
            return @"\";
        }
    }

    public static string GetFileName() {

        System.DateTime now = System.DateTime.Now;

        string fileName = string.Empty;
        fileName += GetSceneName() ;
        // Parts are not zero-padded, so nine seconds shows as 9.
        fileName += now.Year + "-" + now.Month + "-" + now.Day + "-" + now.Hour + "-" + now.Minute + "-" + now.Second ;

        return fileName;
    }

    public static string GetPreFileLocation() {
        return PlayerPrefs.GetString( "Location" , Application.dataPath );
    }

    public static void SaveFileLocationHistroy( string targetLocation ) {
        PlayerPrefs.SetString( "Location" , targetLocation );
    }

    public static string GetSceneName() {

        string sceneName = string.Empty;
        sceneName += Application.loadedLevelName;

        return sceneName;
    }

}
