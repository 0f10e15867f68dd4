<template>
  <maintemplate>&lt;div class="CBComments__MODULE_ID"&gt;[DATA]&lt;/div&gt;</maintemplate>
  <commentTemplate>&lt;div class="CBComment__MODULE_ID"&gt;[CommentTitle][CommentAuthorName][CommentDate][CommentBody]&lt;/div&gt;</commentTemplate>
  <pageSize>10</pageSize>
  <pagingEnabled>True</pagingEnabled>
</template>
