/*
 * Counts how often each accepted word appears across a file or a whole directory tree, then keeps
 * a bounded set of high-count words and writes them out. Main sends the input path to ProcessFile
 * or ProcessDirectory, which fill one shared Hashtable keyed by upper-cased word, with counts
 * stored as strings. checkWord filters each token and can trim it in place through its ref
 * parameter. Once every file has been read, each table entry becomes a Node fed to a
 * fixed-capacity Heap, whose array is then written to a file and printed in array order, not
 * sorted by count.
 */
using System;
using System.Collections;
using System.IO;

  public class RecursiveFileProcessor
  {
    public static void Main(string[] cmdArgs)
    {
      // Capacity of the heap, so at most this many words reach the output.
      int topK = 100;
      Heap topWords = new Heap(topK);
      Hashtable allWords = new Hashtable();
      string[] args = new string[1];
      // The first command-line argument overrides the default input path; a one-element array
      // keeps the loop below over a single path.
      args[0] = cmdArgs.Length > 0 ? cmdArgs[0] : @"C:\Users\exampleuser\Desktop\Capstone\460data\bbc";
      
      foreach(string path in args)
        {
        if(File.Exists(path))
	  {
	    // this path is a file
	    ProcessFile(path,allWords);
	  }
        else if (Directory.Exists(path))
          {
	    // This path is a directory
	    ProcessDirectory(path,allWords);
          }
        else
          {
            Console.WriteLine("{0} is not a valid file or directory.", path);
          }
        }
      
      
     
      // Counts are only final after all files are read, so the heap is filled in a second pass.
      foreach(string key in allWords.Keys)
      {
        // Table values are count strings such as "3", so they are parsed back into an int here.
        int num = int.Parse(allWords[key].ToString()); 
        Node newNode = new Node(key,num);
        topWords.Insert(newNode);
      }
      // The second command-line argument, if present, names the output file; otherwise the default
      // path is used.
      topWords.recordHeap(cmdArgs.Length > 1 ? cmdArgs[1] : @"C:\Users\exampleuser\Desktop\Capstone\TagCloudGenerator1\bin\Debug\test.txt");
      topWords.DisplayHeap();
    }

    // Process all files in the directory passed in, recurse on any directories
    // that are found, and process the files they contain.
    public static void ProcessDirectory(string targetDirectory, Hashtable wordSet)
    {
        // Process the list of files found in the directory.
        string [] fileEntries = Directory.GetFiles(targetDirectory);
        // Files of a directory are counted before its subdirectories, all into the same table.
        foreach(string fileName in fileEntries)
            ProcessFile(fileName, wordSet);

        // Recurse into subdirectories of this directory.
        string [] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
	foreach(string subdirectory in subdirectoryEntries)
            ProcessDirectory(subdirectory, wordSet);
    }

    // Count the accepted words of one file.
    public static void ProcessFile(string path, Hashtable wordSet)
    {
        Console.WriteLine("Processed file '{0}'.", path);
	StreamReader sr = File.OpenText(path);
        string s = ""; 
        while ((s=sr.ReadLine())!=null)
          {
    
           // Splitting on single spaces gives empty tokens for repeated spaces; checkWord rejects
           // those through its length check.
           string[] words = s.Split(' ');
          
           foreach (string word in words)
             {
               string wordR = word.ToUpper();
               bool pass = checkWord(ref wordR);
               if(!pass)
		{
		  continue;
		}
              // Hashtable.Add throws when the key already exists, so the catch block handles
              // repeat words and a first sighting stores "1".
              try
		{
               	 wordSet.Add(wordR,"1");
		}
                
               catch
               	{

                   // Repeat word: parse the stored string, add one and store it back as a string,
                   // e.g. "4" becomes "5".
                   int wordCnt = int.Parse(wordSet[wordR].ToString()); 
        	   wordCnt ++;
                   wordSet[wordR] = wordCnt.ToString();
               }

             }
 	  }



    }

   /// <summary>
   /// Returns whether an upper-cased token should be counted and may rewrite it. For example,
   /// "HELLO," is trimmed to "HELLO" and accepted, while "WON'T" keeps its inner apostrophe and is
   /// rejected.
   /// </summary>
   public static bool checkWord(ref string word)
     {

        // Any digit, tab or markup-like symbol anywhere in the token rejects it outright.
        if(word.Contains("<")||word.Contains(">")||word.Contains("=")||word.Contains(":")||word.Contains("(")||word.Contains(")")||word.Contains("{")||word.Contains("}")||word.Contains("/")||word.Contains("&")||word.Contains("+")||word.Contains("-")||word.Contains("*")||word.Contains("|")||word.Contains("_")||word.Contains(@"\")||word.Contains("0")||word.Contains("1")||word.Contains("2")||word.Contains("3")||word.Contains("4")||word.Contains("5")||word.Contains("6")||word.Contains("7")||word.Contains("8")||word.Contains("9")||word.Contains("@")||word.Contains("#")||word.Contains("[")||word.Contains("]")||word.Contains("\t")) 
		{ return false;}
        
         // Only punctuation at either end is allowed; the trim below removes it and the check that
         // follows rejects tokens still holding one of these characters inside.
         if(word.Contains(".")||word.Contains("?")||word.Contains("\"")||word.Contains(",")||word.Contains(";")||word.Contains("'")||word.Contains("!")) 
		{ 
		   char[] charsToTrim = { '.', '?', '\'','"',',',';','!'};
		   word = word.Trim(charsToTrim);
		   if(word.Contains(".")||word.Contains("?")||word.Contains("\"")||word.Contains(",")||word.Contains(";")||word.Contains("'")) {return false;}
	           else
		   {
		    if(word.Contains("'S"))
			{
		 	 word = word.Remove(word.IndexOf('\''));
			}
		    if(word.Length == 0){ return false;}
		    if(word == "DOC" || word == "CVPID" ||word=="VAR")
			{ return false;}
		

		   }
		}       

         
		// Tokens that were empty to begin with, or became empty after trimming, are not counted.
		if(word.Length == 0) {return false;}



          // Stop-word list; the words in it are never counted, and some of them appear more than
          // once.
          if(word == "A"||word=="AND"||word=="ABLE"||word=="ABOUT"||word=="ACROSS"||word=="AFTER"||word=="ALL"||word=="ALMOST"||word=="ALSO"||word=="AM"||word=="AMONG"||word=="AN"||word=="AND"||word=="ANY"||word=="ARE"||word=="AS"||word=="AT"||word=="ARTICLE"||word=="BE"||word=="BECAUSE"||word=="BEEN"||word=="BUT"||word=="BY"||word=="CAN"||word=="CANNOT"||word=="COULD"||word=="DID"||word=="DO"||word=="DOC"||word=="DOES"||word=="EITHER"||word=="EDITION"|| word=="ELSE"||word=="EVER"||word =="EVERY"||word=="FOR"||word=="FROM"||word=="GET"||word=="GOT"||word=="HAD"||word=="HAS"||word=="HAVE"||word=="HE"||word=="HER"||word=="HERS"||word=="HIM"||word=="HIS"||word=="HOW"||word=="HOWEVER"||word=="I"||word=="IF"||word=="IN"||word=="INTO"||word=="IS"||word=="IT"||word=="ITS"||word=="JUST"||word=="LEAST"||word=="LET"||word=="LIKE"||word=="LIKELY"||word=="ME"||word=="MIGHT"||word=="MOST"||word=="NEITHER"||word=="MY"||word=="NO" ||word=="NOR"||word=="NOT"||word=="OF"||word=="OFTEN"||word=="ON"||word=="ONLY"||word=="OR"||word=="OUR"||word=="OWN" || word=="LEAST"||word=="LET"||word=="LIKE"||word=="LIKELY"||word=="ME"||word=="MIGHT"||word=="MOST"||word=="NEITHER"||word=="MY"||word=="NO" ||word=="NOR"||word=="NOT"||word=="OF"||word=="OFTEN"||word=="ON"||word=="ONLY"||word=="OR"||word=="RATHER"||word=="SECTION"||word=="SHE"||word=="SHOULD"||word=="SINCE"||word=="SO"||word=="SOME"||word=="THAN"||word=="THAT"||word=="THE"|| word=="THEIR"||word=="THEM"||word=="THEN"||word=="THERE"||word=="THESE"||word=="THEY"||word=="THIS"||word=="TO"||word=="TOO"||word=="US"||word=="WAS"||word=="WE"||word=="WERE"||word=="WHAT"||word=="WHOM"||word=="WHY"||word=="WILL"||word=="WITH"||word=="WOULD"||word=="FUNCTION"||word=="VAR"||word=="NEW"||word=="LOADED"||word=="CLEARFIX"||word=="TRUE"||word=="FALSE"||word=="YET"||word=="YOU"||word=="YOUR"||word=="WIDTH"||word=="LENGTH"||word=="WHILE"||word=="BEING"||word=="ISPAUSED"||word=="FORM"||word=="ELEMENT"||word=="PS"||word=="DATA"||word=="FILL"||word=="FORMAT"||word=="PICTUREFILL"||word=="THROUGH"||word=="WHERE"||word=="NOW"||word=="TAG"||word=="HTTRACK"||word=="IMAGECROP"||word=="WHO"||word=="WHEN"||word=="MAKE"||word=="ID"||word=="ASYNC"||word=="IE"||word=="ERROR"||word=="START"||word=="USING"||word=="CONTAINERID"||word=="AD"||word=="TYPEOF"||word=="VERSION"||word=="VIDEOPINNER"||word=="CVPID"||word=="FORMER"||word=="UNDEFINED"||word=="CONTAINER"||word=="FAVORITE"||word=="VIA"||word=="IMAGE"||word=="MADE"||word=="MOMENTS"|| word=="VIDEO") { return false;}
           
          return true;
     }

}
  // this is how you define a class in C#
  class Node
  {
      private string word;
      private int cnt;

      public Node(){
	this.word = "sample";
        this.cnt = 0;
      }
  
      /// <summary>
      /// Pairs a word with its count for the heap, which orders nodes by count only.
      /// </summary>
      public Node(string term, int value)
	{
	  this.word = term;
	  this.cnt = value;
	}

      public string getWord()
	{
	  return this.word;
	}

      public int getCnt()
	{
	  return this.cnt;
	}
  
     public void setWord(string term)
	{
	  this.word = term;
	}

     public void setCnt(int num)
	{
	  this.cnt = num;
	}
    
  }


  /// <summary>
  /// Array-backed heap of Nodes with a fixed capacity. Children of the root are at indexes 1 and 2.
  /// </summary>
  class Heap
  { 
     private Node[] heapArray;
     private int capacity;
     /// <summary>
     /// Number of filled slots; only heapArray[0..amount-1] holds nodes.
     /// </summary>
     private int amount;

     public Heap (int maxSize)
	{ 
     	  this.capacity = maxSize;
       	  this.amount = 0;
   	  this.heapArray = new Node[maxSize];
  	}

     public void DisplayHeap(){

      System.Console.Write("\n\nDISPLAY STARTS HERE\n");
      for (int i = 0; i<this.amount; i++)
	{
	  System.Console.Write( this.heapArray[i].getWord() +" "+ this.heapArray[i].getCnt() + "\n");
        
     	}
      System.Console.Write("DISPLAY ENDS HERE\n\n");
     }
	                       
     
     /// <summary>
     /// Writes one "WORD count" line per stored node in array order, overwriting the file if it
     /// exists.
     /// </summary>
     public void recordHeap(string fileName)
	{
	  System.IO.StreamWriter file = new System.IO.StreamWriter(fileName);
	   for(int i = 0; i<this.amount; i++) { file.WriteLine(heapArray[i].getWord() + " " + heapArray[i].getCnt());}
           file.Close();

	}

     /// <summary>
     /// Below capacity the node is appended and bubbled up. At capacity it replaces the root only
     /// if its count is strictly greater than the root's count, so a tie leaves the heap unchanged
     /// and the new word is dropped.
     /// </summary>
     public void Insert(Node theNode)
	{
          if(this.amount == this.capacity)
		{
                   //if the node in the heapArray is less than theNode, discard it
		   if(this.heapArray[0].getCnt() < theNode.getCnt()){ 
		     // The replaced root word is lost; the new node is then sifted down from index 0.
		     this.heapArray[0]= theNode;

		     //must now restructure the binary tree by "sifting down"
		     int parent = 0;
		     // The first children examined are indexes 1 and 2; after a swap the next pair is
		     // computed as parent*2 and parent*2+1.
		     int left = 1;
		     int right = 2;
		     // Continues while either child index is below capacity, stopping early when the
		     // parent is not larger than the child it is compared with.
		     while(left<this.capacity||right<this.capacity){
		       // If the parent is larger than the left child, it swaps with the left child when
		       // that child's count is lower than the right child's, and otherwise with the right
		       // child.
		       if(this.heapArray[parent].getCnt()>this.heapArray[left].getCnt()){
			 if(this.heapArray[left].getCnt()<this.heapArray[right].getCnt()){
			   //swap parent with left child
			   Node temp = this.heapArray[left];
			   this.heapArray[left] = this.heapArray[parent];
			   this.heapArray[parent] = temp;
			   parent = left;
			   left = parent * 2;
			   right = (parent*2) + 1;
			    
			 }

			 else {
			   //swap it with right
			   Node temp = this.heapArray[right];
			   this.heapArray[right]=this.heapArray[parent];
			   this.heapArray[parent]=temp;
			   parent = right;
			   left = parent * 2;
			   right = (parent*2) + 1;
			 }
			 
		       }
		       
		       else if(heapArray[parent].getCnt()>heapArray[right].getCnt()) {
			   // The parent is not larger than the left child but is larger than the right child,
			   // so it swaps with the right child.
			   Node temp = this.heapArray[right];
			   this.heapArray[right]=this.heapArray[parent];
			   this.heapArray[parent]=temp;
			   parent = right;
			   left = parent * 2;
			   right = (parent*2) + 1;

		       }

		       else
			 {
			   break;
			 }

		     }


		   }
		     
                }

	 else
		{
		    //place node in next available spot
 	            this.heapArray[this.amount] = theNode;
		    //must now "bubble up" the structure

	            int son = this.amount;
                    // The node at son is compared with the node at son/2; for example, son 2
                    // compares with index 1, and son 1 with index 0.
                    int dad = son/2;
		    // Swaps upward while the new node's count is smaller than the count at dad, stopping
		    // at index 0.
		    while(son!=0 &&(this.heapArray[son].getCnt()<this.heapArray[dad].getCnt())){
		       Node temp = heapArray[dad];
		       this.heapArray[dad] = this.heapArray[son];
		       this.heapArray[son] = temp;
		       son = dad;
		       dad = son/2;
		    }
		    // The slot is counted only after bubbling, because the loop uses amount as the new
		    // node's starting index.
		    this.amount++;
		}

	}


  }
